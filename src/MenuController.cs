/*
 * Drives the main menu: the play-mode buttons, the exit confirmation, the settings animation and
 * the sound and music toggles. GameController stores the sound and music states as 0 or 1, and
 * those values are used directly as array indexes, so each button array needs entries at 0 and 1.
 * The play buttons write the chosen mode to the "Mode" preference before calling
 * InterstitialAdForPlay. The gameplay scripts read that preference later.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public static MenuController instance;

    [SerializeField]
    Animator settingButtonAnimation;

    [SerializeField]
    GameObject[] soundButtonMenu;

    [SerializeField]
    GameObject[] musicButtonMenu;

    [SerializeField]
    GameObject exitPanel, backPanel, MoreGamePanel,GamePlayMode;

    /// <summary>
    /// true means the next Setting press plays the opening animation; false means it plays the
    /// return one.
    /// </summary>
    bool isAnim = true;

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        // Shows the button that matches each stored state.
        soundButtonMenu[GameController.instance.GetSound()].SetActive(true);
        musicButtonMenu[GameController.instance.GetMusic()].SetActive(true);
    }
    private void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            // Escape opens the exit confirmation only when neither the more-games panel nor the
            // mode panel is open. Holding the key just re-activates the same panels.
            if (!MoreGamePanel.activeSelf && !GamePlayMode.activeSelf)
            {
                exitPanel.SetActive(true);
                backPanel.SetActive(true);
            }
        }
    }

    public void OpenPlayModePanel()
    {
        GamePlayMode.SetActive(true);
    }
    public void PlayGame()
    {
        SoundController.instance.buttonClick.Play();
        // The mode is written before the ad call. GamePlayController and Player read it later to
        // choose between the normal and the timer high score.
        PlayerPrefs.SetInt("Mode", 0);

        InterstitialAdForPlay.instance.ShowInterstitial(0);
    }
    public void PlayTimerGame()
    {
        SoundController.instance.buttonClick.Play();
        PlayerPrefs.SetInt("Mode", 1);

        InterstitialAdForPlay.instance.ShowInterstitial(1);
    }

    public void Exit()
    {
        exitPanel.SetActive(true);
    }
    public void QuiteApplication()
    {
        Application.Quit();
    }
    /// <summary>
    /// Closes both panels that Escape opens, whereas Exit opens only exitPanel.
    /// </summary>
    public void Cancle()
    {
        exitPanel.SetActive(false);
        backPanel.SetActive(false);
    }

    public void Setting()
    {
        SoundController.instance.buttonClick.Play();
        if (isAnim)
        {
            settingButtonAnimation.Play("SettingButton");
            isAnim = false;
        }
        else
        {
            settingButtonAnimation.Play("SettingButtonReturn");
            isAnim = true;
        }
    }

    public void SoundButtonChangeMenu()
    {
        SoundController.instance.buttonClick.Play();
        // Each press hides the current button, flips the stored value between 0 and 1 and shows
        // the button at the new index. Any other stored value leaves everything unchanged.
        if (GameController.instance.GetSound() == 0)
        {
            soundButtonMenu[0].SetActive(false);
            GameController.instance.SetSound(1);
            soundButtonMenu[GameController.instance.GetSound()].SetActive(true);
        }
        else if (GameController.instance.GetSound() == 1)
        {
            soundButtonMenu[1].SetActive(false);
            GameController.instance.SetSound(0);
            soundButtonMenu[GameController.instance.GetSound()].SetActive(true);
        }
    }
    public void MusicButtonChangeMenu()
    {
        SoundController.instance.buttonClick.Play();
        if (GameController.instance.GetMusic() == 0)
        {
            musicButtonMenu[0].SetActive(false);
            GameController.instance.SetMusic(1);
            musicButtonMenu[GameController.instance.GetMusic()].SetActive(true);
        }
        else if (GameController.instance.GetMusic() == 1)
        {
            musicButtonMenu[1].SetActive(false);
            GameController.instance.SetMusic(0);
            musicButtonMenu[GameController.instance.GetMusic()].SetActive(true);
        }
    }

    /// <summary>
    /// Hands the given string straight to Application.OpenURL.
    /// </summary>
    public void OpengameLink(string linkUrl)
    {
        Application.OpenURL(linkUrl);
    }

    public void MoreGamePanelAction(bool flag)
    {
        // While this panel is active, Escape does not open the exit panel.
        MoreGamePanel.SetActive(flag);
    }

}
