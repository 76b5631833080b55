/*
 * Returns to the MainMenu scene in three ways: after storing GameEngine.score under the "score"
 * PlayerPrefs key when it beats the stored value, directly, or after disconnecting from Photon.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Photon.Pun;

public class QuitGame : MonoBehaviour
{
    private int storagescore;
    public void SaveScoreAndQuit()
    {
        if (PlayerPrefs.HasKey("score"))
        {
            storagescore = PlayerPrefs.GetInt("score");
        }
        else
        {
            // A missing key counts as 0, so any positive score gets saved.
            storagescore = 0;
        }
        if(storagescore < GameEngine.score && storagescore < GameEngine.score)
        {
            PlayerPrefs.SetInt("score", GameEngine.score);
            PlayerPrefs.Save();
        }
        SceneManager.LoadScene("MainMenu");
    }
    public void JustQuit()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void QuitandDisconnect()
    {
        // Disconnect from Photon and return to the main menu
        PhotonNetwork.Disconnect();
        SceneManager.LoadScene("MainMenu");
    }
}
