using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The one-player game: press the shown letter before the TimeBar runs out. A right letter scores
/// one and restarts the bar, a wrong one costs one while the bar runs on.
/// </summary>
public class GameEngine : MonoBehaviour
{
    public static int score = 0;
    public bool Lost = false;

    private Text letter;
    private TimeBar timeBar;
    private string randomLetter;

    void Start()
    {
        score = 0;
        Lost = false;
        letter = GetComponent<Text>();
        timeBar = FindObjectOfType<TimeBar>();
        NewLetter();
        timeBar.StartTimer();
    }

    void Update()
    {
        if (Lost)
        {
            return;
        }
        if (TimeBar.TimeIsOut)
        {
            Lost = true;
            letter.text = "";
            return;
        }
        foreach (KeyCode keyCode in System.Enum.GetValues(typeof(KeyCode)))
        {
            if (keyCode >= KeyCode.A && keyCode <= KeyCode.Z && Input.GetKeyDown(keyCode))
            {
                if (keyCode.ToString() == randomLetter)
                {
                    score += 1;
                    timeBar.StartTimer();
                }
                else
                {
                    score -= 1;
                }
                NewLetter();
            }
        }
    }

    private void NewLetter()
    {
        randomLetter = ((char)('A' + Random.Range(0, 26))).ToString();
        letter.text = randomLetter;
    }
}
