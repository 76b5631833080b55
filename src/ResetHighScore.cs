/*
 * Sets the stored "score" value in PlayerPrefs back to 0.
 */
using UnityEngine;

public class ResetHighScore : MonoBehaviour
{
    public void ResetScore()
    {
        PlayerPrefs.SetInt("score", 0);
    }
}
