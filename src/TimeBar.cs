/*
 * Counts down a time limit read from the TimeSliderValue PlayerPrefs key (1.5 seconds when unset),
 * shows the remaining fraction as an Image fill, and sets the static TimeIsOut flag at zero.
 * Counting runs only after StartTimer and while GameEngine's Lost is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeBar : MonoBehaviour
{
    private GameEngine gameEngine;
    public Image timerBar;

    private float timeLimit = 1.5f;
    public static bool TimeIsOut = false;
    private float currentTime;
    private bool isRunning;

    void Start()
    {
        gameEngine = FindObjectOfType<GameEngine>();
        // Resetting timeScale to 1 makes the deltaTime countdown run at normal speed.
        Time.timeScale = 1;
        TimeIsOut = false;
        if(PlayerPrefs.HasKey("TimeSliderValue"))
        {
            timeLimit = PlayerPrefs.GetFloat("TimeSliderValue");
        }
        else
        {
            PlayerPrefs.SetFloat("TimeSliderValue", 1.5f);
            timeLimit = 1.5f;
        }
        currentTime = timeLimit;
    }

    void Update()
    {
        if (gameEngine.Lost == false && isRunning)
        {
            currentTime -= Time.deltaTime;
            UpdateTimerBar();

            // Stops counting at zero; StartTimer must be called again to begin a new countdown.
            if (currentTime <= 0f)
            {
                TimeIsOut = true;
                isRunning = false;
            }
        }

    }

    public void StartTimer()
    {
        ResetTimer();
        TimeIsOut = false;
        isRunning = true;
    }

    public void ResetTimer()
    {
        currentTime = timeLimit;
        UpdateTimerBar();
    }

    private void UpdateTimerBar()
    {
        // With 0.75 seconds left of 1.5, the bar shows 0.5.
        timerBar.fillAmount = currentTime / timeLimit;
    }

}
