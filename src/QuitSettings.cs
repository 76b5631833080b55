/*
 * Button handler that loads the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitSettings : MonoBehaviour
{
    public void SettingsQuit()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
