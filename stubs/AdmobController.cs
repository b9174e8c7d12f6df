// Stand-in for the ad network's controller: it shows no ads. It logs each interstitial and rewarded
// video asked for, and pays the watched video's reward at once: one hint.
using UnityEngine;

public class AdmobController : MonoBehaviour
{
    public static AdmobController instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowInterstitial()
    {
        Debug.Log("Ad: interstitial shown");
    }

    public void ShowRewardBasedVideo()
    {
        Debug.Log("Ad: rewarded video shown, reward: one hint");
        PlayerPrefs.SetInt("HintCounter", PlayerPrefs.GetInt("HintCounter") + 1);
        if (MoveMathcedCard.instance != null)
        {
            MoveMathcedCard.instance.hint = PlayerPrefs.GetInt("HintCounter");
            MoveMathcedCard.instance.HintCounter.text = MoveMathcedCard.instance.hint.ToString();
        }
    }
}
