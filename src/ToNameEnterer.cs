/*
 * Button handler that loads the EnterName scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ToNameEnterer : MonoBehaviour
{
    public void ToEnterName()
    {
        SceneManager.LoadScene("EnterName");
    }
}
