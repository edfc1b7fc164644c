/*
 * Counts a one-minute game clock down in mm:ss, one second for each second of scaled time. At 0:00
 * it ends the game through GamePlayController.GameOverPanel. Clock bowls add ten seconds through
 * AddExtraSeconds, MinusFiveSeconds takes five away, and TimeOver forces the clock to 0:00.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TimeController : MonoBehaviour
{
    public static TimeController instance;
    [SerializeField]
    Text timerText;

    /// <summary>
    /// Each method below leaves second in 0 to 59, with minute holding the rest.
    /// </summary>
    public int second, minute;

    private void Awake ()
    {
        instance = this;

    }
    void Start ()
    {
        minute = 1;
        second = 0;
        DisplayTime();   

        StartCoroutine(UpdateTimer());
    }

    IEnumerator UpdateTimer()
    {
        // Each tick waits 1 s of scaled time, one displayed second. Pause also stops the wait
        // because timeScale is 0.
        yield return new WaitForSeconds(1f);

        // After TimeOver, isPause is true at 0:00, so the next tick skips the countdown, and its
        // GameOverPanel call returns early because the game is already over.
        if (!GamePlayController.instance.isPause)
        {
            if (second == 0 && minute > 0)
            {
                second = 59;
                minute--;
            }
            else if (second > 0)
            {
                second--;
            }
            DisplayTime();
        }

        if (minute == 0 && second == 0)
        {
            GamePlayController.instance.GameOverPanel();
        }
        else
        {
            // Each tick starts a new coroutine instead of looping, and the chain ends at the first
            // tick that finds 0:00.
            StartCoroutine(UpdateTimer());
        }
    }

    void DisplayTime()
    {
        timerText.text = string.Format("{0:00}:{1:00}", minute, second);
    }

    public void AddExtraSeconds()
    {
        // second is below 60 before the add, so one carry is enough: 0:55 plus 10 gives 65, which
        // shows as 1:05.
        second += 10;
        if (second >= 60)
        {
            minute++;
            second -= 60;
        }
        DisplayTime();
    }
    public void MinusFiveSeconds()
    {
        second -= 5;
        if (second < 0)
        {
            // From 1:03, going back 5 gives second -2, so a minute is borrowed: 0:58. With no
            // minute left the game ends at 0:00.
            if (minute > 0)
            {
                minute--;
                second += 60;
            }
            else
            {
                GamePlayController.instance.GameOverPanel();
                second = 0;
            }
        }
        DisplayTime();
    }

    public void TimeOver()
    {
        second = 0;
        minute = 0;
        GamePlayController.instance.isPause = true;

        DisplayTime();
        GamePlayController.instance.GameOverPanel();
    }
}
