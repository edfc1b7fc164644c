using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

/// <summary>
/// Menu interstitial. It is requested when the menu starts and shown before a play scene loads.
/// </summary>
public class InterstitialAdForPlay : MonoBehaviour
{
    public static InterstitialAdForPlay instance;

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

    /// <summary>
    /// Mode 0 loads the endless scene and 1 the countdown scene.
    /// </summary>
    public void ShowInterstitial(int mode)
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        SceneManager.LoadScene(mode == 0 ? "GamePlay" : "TimerGamePlay");
    }
}
