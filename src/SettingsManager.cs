/*
 * Loads the saved time-limit slider value, storing 1.5 when none exists, then each frame shows it
 * with two decimals and saves it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
    public Slider timeSlider;
    public Text TimeValue;

    void Start()
    {
        if(PlayerPrefs.HasKey("TimeSliderValue"))
        {
            timeSlider.value = PlayerPrefs.GetFloat("TimeSliderValue");
        }
        else
        {
            PlayerPrefs.SetFloat("TimeSliderValue", 1.5f);
            timeSlider.value = 1.5f;
        }
    }

    void Update()
    {
        float currentTimeValue = timeSlider.value;
        TimeValue.text = currentTimeValue.ToString("F2");

        // TimeBar reads this same key in its Start.
        PlayerPrefs.SetFloat("TimeSliderValue", currentTimeValue);
        PlayerPrefs.Save();
    }
}
