/*
 * Each frame writes GameEngine.score to the label as "Score: N".
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreRefresh : MonoBehaviour
{
    public Text scoreLabel;
    void Update()
    {
        scoreLabel.text = "Score: " + GameEngine.score;
    }
}
