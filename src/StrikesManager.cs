using UnityEngine;
using UnityEngine.UI;

public class StrikesManager : MonoBehaviour
{
    public Image LightingImage;
    public Text StrikeCountText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // ShowStrikes goes false when a match is won, which hides the counter and icon.
        if(OnlineGameManager.ShowStrikes == true)
        {
            StrikeCountText.text = OnlineGameManager.StrikeCount.ToString();
            StrikeCountText.enabled = true;
            LightingImage.enabled = true;
        }
        else
        {
            StrikeCountText.enabled = false;
            LightingImage.enabled = false;
        }
    }
}
