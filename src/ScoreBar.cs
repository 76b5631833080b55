using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

public class ScoreBar : MonoBehaviour
{
    public Image barImage; // Reference to the Image component of the bar

    public float maxBarWidth = 1000f;

    void Start()
    {
        // Set the initial size of the bar to zero when the script starts
        UpdateBar(0);
    }

    void Update()
    {
        UpdateBar(OnlineGameManager.score);
    }


    /// <summary>
    /// Width grows with the lead, clamped to ±50. For example, a score of 25 gives 0.25 and 250 of
    /// 1000. A lead of 50 fills half of maxBarWidth.
    /// </summary>
    public void UpdateBar(int score)
    {
        // Clamp the available score to be between -50 and 50
        float normalizedValue = Mathf.Clamp(score, -50, 50) / 100f;
        float barWidth = maxBarWidth * Mathf.Abs(normalizedValue);

        // Update the bar's width using the calculated width
        barImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, barWidth);

        // Each client sees its own lead in blue and the opponent's in red. A zero score shows the
        // host's colour.
        if (PhotonNetwork.IsMasterClient)
        {
            // Set the bar's color based on the score (negative values are red, positive are blue)
            if (OnlineGameManager.score < 0)
                barImage.color = Color.red;
            else
                barImage.color = Color.blue;
        }
        else
        {
            if (OnlineGameManager.score < 0)
                barImage.color = Color.blue;
            else
                barImage.color = Color.red;
        }
    }
}
