using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Play-scene interstitial, shown after a death. It loads no scene: the score panel's Restart and
/// MainMenu buttons do that.
/// </summary>
public class InterstitialAdForNextLevel : MonoBehaviour
{
    public static InterstitialAdForNextLevel instance;

    [SerializeField]
    string adUnitId;

    InterstitialAd interstitial;

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        interstitial = new InterstitialAd(adUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial(int mode)
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
