using UnityEngine;

/// <summary>
/// Persistent holder of the settings and the high scores, kept in PlayerPrefs. A copy loaded with a
/// later scene destroys itself, so the first instance lives on. Sound and music: 0 is on, 1 is off.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController instance;

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public int GetHighScore()
    {
        return PlayerPrefs.GetInt("HighScore");
    }
    public void SetHighScore(int score)
    {
        PlayerPrefs.SetInt("HighScore", score);
    }

    public int GetHighScoreTimerMode()
    {
        return PlayerPrefs.GetInt("HighScoreTimerMode");
    }
    public void SetHighScoreTimerMode(int score)
    {
        PlayerPrefs.SetInt("HighScoreTimerMode", score);
    }

    public int GetSound()
    {
        return PlayerPrefs.GetInt("Sound");
    }
    public void SetSound(int value)
    {
        PlayerPrefs.SetInt("Sound", value);
    }

    public int GetMusic()
    {
        return PlayerPrefs.GetInt("Music");
    }
    public void SetMusic(int value)
    {
        PlayerPrefs.SetInt("Music", value);
    }
}
