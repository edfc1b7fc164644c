/*
 * Runs the pause, restart and game-over flow of a play scene and keeps its score label up to date.
 * Other scripts reach it through the static instance: Player calls SetScore on a scored bowl and
 * GameOverPanel on a death, and TimeController calls GameOverPanel when time runs out. isPause and
 * isLevelComplete are shared flags. Player reads both to ignore presses, and TimeController reads
 * isPause to hold the countdown. Game over plays a sound, calls InterstitialAdForNextLevel's
 * ShowInterstitial after 1.5 s and, after 0.8 s, fills the score panel, picking a particle
 * sequence from the "Mode" preference.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using GoogleMobileAds.Api;

public class GamePlayController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check, so the GamePlayController that wakes last is the one
    /// the other scripts reach.
    /// </summary>
    public static GamePlayController instance;
    [HideInInspector]public int score = 0;
    /// <summary>
    /// isPause is set by the Escape handler or by TimeOver and cleared by ResumeGame.
    /// isLevelComplete is set by GameOverPanel and is not cleared within a scene, since Restart
    /// reloads the scene.
    /// </summary>
    public bool isPause,isLevelComplete;


    public GameObject scorePanel,pausePanel;

    public GameObject onePlusFlotingText,tenPlusFlotingText, playerDieParticle,scorePanelParticle, scorePanelParticle1,scorePanelParticle2,
        scorePanelParticle3,tenPlusFlotingTimer;

    public Text scoreText, highScoreText, panelScoreText;
    public Image clockImage;

    [SerializeField]
    SpriteRenderer background;

    private void Awake()
    {
        instance = this;
    }
    private void Update()
    {
        // GetKey is true on every frame the key is held, so the isPause test lets only the first
        // such frame pause, and no pause opens over the game-over panel.
        if (Input.GetKey(KeyCode.Escape))
        {
            if (!isPause && !isLevelComplete)
            {
                isPause = true;
                Pause();
            }
        }
    }

    public void Restart()
    {
        SoundController.instance.buttonClick.Play();
        // timeScale is global and survives a scene load, so it is set back to 1 first; otherwise a
        // restart from the pause panel would begin frozen.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void MainMenu()
    {
        SoundController.instance.buttonClick.Play();
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
    }


    public void Pause()
    {
        SoundController.instance.buttonClick.Play();
        pausePanel.SetActive(true);
        // A timeScale of 0 stops physics and scaled-time waits, including TimeController's
        // countdown, until ResumeGame sets it back to 1.
        Time.timeScale = 0;
    }
    public void ResumeGame()
    {
        isPause = false;
        SoundController.instance.buttonClick.Play();
        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }

    void DarkBg()
    {
        // Greys the background behind the score panel, RGB 133 on each channel, fully opaque.
        background.color = new Color32(133,133,133,255);
    } 

    public void GameOverPanel()
    {
        // A game already over is not ended a second time: the countdown reaching 0:00 after a
        // death or MinusFiveSeconds, or a death after the time has run out.
        if (isLevelComplete)
        {
            return;
        }
        isLevelComplete = true;
        SoundController.instance.die.Play();

        // The countdown can also end when the time runs out, so its high score is kept here.
        if (PlayerPrefs.GetInt("Mode") != 0 && Player.instance.score > GameController.instance.GetHighScoreTimerMode())
        {
            GameController.instance.SetHighScoreTimerMode(Player.instance.score);
        }

        // Both delays run on scaled time: the panel opens after 0.8 s and the ad call follows at
        // 1.5 s.
        Invoke("LoadAds", 1.5f);
        StartCoroutine(PlayDieGameOverPanel());
    }
    public void LoadAds()
    {
        InterstitialAdForNextLevel.instance.ShowInterstitial(0);
    }


    IEnumerator PlayDieGameOverPanel()
    {
        yield return new WaitForSeconds(.8f);
        scorePanel.SetActive(true);
        
        // Mode 0 is stored by PlayGame and 1 by PlayTimerGame. In mode 0 Player saves a beaten
        // record right after calling GameOverPanel, so 0.8 s later a new best equals the score,
        // and the <= test sends it to the full sequence.
        if (PlayerPrefs.GetInt("Mode") == 0)
        {
            if (GameController.instance.GetHighScore() <= Player.instance.score)
            {
                highScoreText.text = "" + Player.instance.score;
                StartCoroutine(WaitForParticle());
            }
            else
            {
                highScoreText.text = "" + GameController.instance.GetHighScore();
                StartCoroutine(WaitForParticleOneTime());
            }
            panelScoreText.text = "" + Player.instance.score;
            DarkBg();
        }
        else
        {
            Debug.Log("High Score : "+GameController.instance.GetHighScoreTimerMode());
            Debug.Log("Player Score : " + Player.instance.score);

            if (GameController.instance.GetHighScoreTimerMode() <= Player.instance.score)
            {
                highScoreText.text = "" + Player.instance.score;
                StartCoroutine(WaitForParticle());
            }
            else
            {
                highScoreText.text = "" + GameController.instance.GetHighScoreTimerMode();
                StartCoroutine(WaitForParticleOneTime());
            }
            panelScoreText.text = "" + Player.instance.score;
            DarkBg();
        }
    }

    /// <summary>
    /// Sequence for a score below the best: two effects, 0.4 s apart.
    /// </summary>
    IEnumerator WaitForParticleOneTime()
    {
        yield return new WaitForSeconds(0.4f);
        scorePanelParticle.SetActive(true);

        yield return new WaitForSeconds(0.4f);
        scorePanelParticle3.SetActive(true);
    }
    /// <summary>
    /// Sequence for a new best: four effects, at 0.4, 1.4, 2.4 and 3.4 s after it starts.
    /// </summary>
    IEnumerator WaitForParticle()
    {
        Debug.Log("Call partyicles");
        yield return new WaitForSeconds(0.4f);
        scorePanelParticle.SetActive(true);
   
        yield return new WaitForSeconds(1);
        scorePanelParticle1.SetActive(true);

        yield return new WaitForSeconds(1);
        scorePanelParticle2.SetActive(true);

        yield return new WaitForSeconds(1);
        scorePanelParticle3.SetActive(true);
    }
    /// <summary>
    /// Only redraws the label; the running total is kept in Player.score.
    /// </summary>
    public void SetScore(int score)
    {
        scoreText.text = "" + score;
    }
}
