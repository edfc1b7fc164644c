/*
 * Spawns the next bowl each time Player lands in one, on the opposite side of the ball and a
 * little above it. bowlCount counts landings in the GamePlay and TimerGamePlay scenes. In GamePlay
 * some bowls carry a diamond and in TimerGamePlay some carry a clock. A random divisor test on
 * bowlCount decides which bowls get one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpwanController : MonoBehaviour
{
    public static SpwanController instance;

    [SerializeField]
    GameObject net, diamondNet,clockPlusNet;

    /// <summary>
    /// Rises once per SpwanObject call in the two play scenes. The first landing makes it 1, which
    /// Player's &gt; 1 test leaves unscored.
    /// </summary>
    public int bowlCount = 0;

    private void Awake()
    {
        // The first instance is kept; a later one does not replace it.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void SpwanObject()
    {

        if (SceneManager.GetActiveScene().name.Equals("GamePlay"))
        {
            bowlCount++;

            // A ball left of centre (x between -2 and 0) gets the next bowl on the right, at x 1
            // to 1.6. A ball right of centre gets it at x -1.6 to -1. Positions outside both
            // bands, or exactly 0, spawn nothing.
            if (Player.instance.transform.position.x > -2 && Player.instance.transform.position.x < 0)
            {
                // The integer Random.Range excludes 12, so the divisor is 6 to 11 and is drawn
                // again on each call. A bowlCount of 5 or less never gets a diamond, and at 12
                // only a roll of 6 divides it, a 1 in 6 chance.
                if (bowlCount % Random.Range(6, 12) == 0)
                {
                    float y1 = Player.instance.transform.position.y;
                    // Special bowls may sit up to 2 units above the ball; normal ones sit up to
                    // 1.5.
                    Instantiate(diamondNet, new Vector2(Random.Range(1f, 1.6f), y1 + Random.Range(.5f, 2)), Quaternion.identity);
                }
                else
                {
                    float y = Player.instance.transform.position.y;
                    Instantiate(net, new Vector2(Random.Range(1f, 1.6f), y + Random.Range(.5f, 1.5f)), Quaternion.identity);
                }
            }
            else if (Player.instance.transform.position.x < 2 && Player.instance.transform.position.x > 0)
            {
                if (bowlCount % Random.Range(6, 12) == 0)
                {
                    float y1 = Player.instance.transform.position.y;
                    Instantiate(diamondNet, new Vector2(Random.Range(-1f, -1.6f), y1 + Random.Range(.5f, 2)), Quaternion.identity);
                }
                else
                {
                    float y1 = Player.instance.transform.position.y;
                    Instantiate(net, new Vector2(Random.Range(-1f, -1.6f), y1 + Random.Range(.5f, 1.5f)), Quaternion.identity);
                }
            }
        }

        if (SceneManager.GetActiveScene().name.Equals("TimerGamePlay"))
        {
            bowlCount++;

            if (Player.instance.transform.position.x > -2 && Player.instance.transform.position.x < 0)
            {
                // Here the divisor is 2 to 11, so bowlCount 1 never gets a clock, and at 2 only a
                // roll of 2 gives one, a 1 in 10 chance.
                if (bowlCount % Random.Range(2, 12) == 0)
                {
                    float y = Player.instance.transform.position.y;
                    Instantiate(clockPlusNet, new Vector2(Random.Range(1f, 1.6f), y + Random.Range(.5f, 2)), Quaternion.identity);
                }
                else
                {
                    float y = Player.instance.transform.position.y;
                    Instantiate(net, new Vector2(Random.Range(1f, 1.6f), y + Random.Range(.5f, 1.5f)), Quaternion.identity);
                }
            }
            else if (Player.instance.transform.position.x < 2 && Player.instance.transform.position.x > 0)
            {
                if (bowlCount % Random.Range(2, 12) == 0)
                {
                    float y1 = Player.instance.transform.position.y;
                    Instantiate(clockPlusNet, new Vector2(Random.Range(-1f, -1.6f), y1 + Random.Range(.5f, 2)), Quaternion.identity);
                }
                else
                {
                    float y1 = Player.instance.transform.position.y;
                    Instantiate(net, new Vector2(Random.Range(-1f, -1.6f), y1 + Random.Range(.5f, 1.5f)), Quaternion.identity);
                }
            }
        }
    }
}
