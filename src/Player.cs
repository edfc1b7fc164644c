/*
 * Controls the ball. While it rests in a bowl, a mouse drag aims a throw, a dotted arc previews
 * it, and releasing the button applies an impulse. The force points from the release point back
 * toward the press point and grows with the square of the drag length. Landing in a bowl asks
 * SpwanController for the next bowl, moves the camera up, and adds either score through
 * GamePlayController or time through TimeController. Leaving a bowl in flight destroys that bowl.
 * Hitting a DieCollider hides and freezes the ball, starts the game-over panel and saves a beaten
 * high score for the current mode.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CircleCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]
public class Player : MonoBehaviour
{
    public static Player instance;
    public Trajectory trajectory;
    public bool OneTimePlatfotm;
    [HideInInspector]public int score = 0;
    [SerializeField]
    GameObject handSign;

    /// <summary>
    /// StartPos is the screen point where the press began, dir runs from the current pointer back
    /// to it, and finalForceDir is the impulse built from dir.
    /// </summary>
    Vector3 StartPos,dir,finalForceDir,screenPos;
    Vector2 defaultSize, sizeDelta;
    
    float distance;
    float sizeFactor, time;
    int collideBounce;
    /// <summary>
    /// oneTime stays 1 from a scored landing until the bowl is left in flight, so repeated contacts
    /// with the same bowl count only once. pointsCount is the number of dots drawn.
    /// </summary>
    int pointsCount, oneTime = 0;
    float collisionOffset;

    GameObject holder,curPlatform,passedPlatform;
    
    /// <summary>
    /// True while the ball rests in a bowl; Update reads input only then.
    /// </summary>
    public bool grounded;
    bool isDead,prepare;
    Vector2 platformTop,playerBot;

    Canvas UICanvas;
    CanvasGroup canvasGroup;
    /// <summary>
    /// trajectoryPoints and pointSize hold one entry more than AllPoints has dots, because each dot
    /// also reads the next entry.
    /// </summary>
    RectTransform[] AllPoints;
    Vector3[] trajectoryPoints;
    Vector2[] pointSize;
    AudioSource audioSource;
    Rigidbody2D rb2D;
    CircleCollider2D circleCollider;
    Transform thisT;
    Camera mainCamera;

    private void Awake()
    {
        // The first Player to wake keeps the static slot; later ones do not replace it.
        if (instance == null)
        {
            instance = this;
        }
    }
    // Use this for initialization
    void Start()
    {
        score = 0;
        circleCollider = GetComponent<CircleCollider2D>();
        rb2D           = GetComponent<Rigidbody2D>();
        audioSource    = GetComponent<AudioSource>();

        // The dots sit under a holder on the first Canvas found and share one CanvasGroup alpha: 0
        // hides them and 0.8 shows them.
        UICanvas = FindObjectOfType<Canvas>();
        holder   = new GameObject("TrajectoryHolder", typeof(RectTransform), typeof(CanvasGroup));
        holder.transform.SetParent(UICanvas.transform, false);
        canvasGroup = holder.GetComponent<CanvasGroup>();

        thisT   = transform;
        defaultSize = trajectory.pointTransform.sizeDelta;
        canvasGroup.alpha = 0;
        
        // With the defaults, 1 / 0.15 = 6.67, which floors to 6; minus 1 gives 5 dots and 6 stored
        // points.
        pointsCount = Mathf.FloorToInt(trajectory.trajectoryDuration / trajectory.pointsDensity) - 1;
        AllPoints = new RectTransform[pointsCount];
        trajectoryPoints = new Vector3[pointsCount + 1];
        pointSize = new Vector2[pointsCount + 1];
       
        for (int i = 0; i < pointsCount; i++)
        {
            AllPoints[i] = Instantiate(trajectory.pointTransform, Vector3.zero, Quaternion.identity);
            AllPoints[i].SetParent(holder.transform, false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!grounded)
        {
            return;
        }
        else
        {
            ApplyControls(); 
        }
    }

    void ApplyControls()
    {
        // The branch order matters: press, then release, then right-click cancel, then dragging.
        // The frame that sets prepare does not also draw the trajectory. The release aims again
        // from where the button is let go, so a release on the next frame never throws a stale aim.
        if (Input.GetMouseButtonDown(0))
        {
            if (!GamePlayController.instance.isPause && !GamePlayController.instance.isLevelComplete)
            {
                // The first press hides the hint. A press is ignored while paused or after game
                // over.
                handSign.SetActive(false);
                StartPos = Input.mousePosition;
                prepare = true;
            }
        }
        else if (Input.GetMouseButtonUp(0) && prepare)
        {
            PrepareJump();
            Jump();
            prepare = false;
        }
        else if (prepare && Input.GetMouseButtonDown(1))
        {
            // A right-click while aiming cancels the throw: the dots are hidden and nothing is
            // thrown.
            canvasGroup.alpha = 0;
            prepare = false;
        }
        else if (prepare)
        {
            PrepareJump();

        }

    }
    void PrepareJump()
    {
        // Dragging down makes dir point up, slingshot style. The force is dir scaled by its own
        // length over 7500, so a straight 300-pixel drag down gives (0, 300) * 300 / 7500 = (0,
        // 12).
        dir = StartPos - Input.mousePosition;
        distance = dir.magnitude;
        finalForceDir = new Vector3(dir.x, dir.y, 0) * distance / 7500;
        DrawTrajectory();
        canvasGroup.alpha = 0.8f;
    }

    void Jump()
    {
        // Detaching from the parent and turning off kinematic lets physics move the ball. Zeroing
        // the velocity first keeps leftover motion out of the throw.
        thisT.parent = null;
        rb2D.isKinematic = false;
        
        rb2D.velocity=Vector3.zero;
        rb2D.AddForce(finalForceDir, ForceMode2D.Impulse);
        distance = 0;
        canvasGroup.alpha = 0;

        SoundController.instance.ballThrow.Play();
        // Only an upward force above 0.5 counts as leaving the bowl, which for a straight vertical
        // drag means more than about 61 pixels, since d*d/7500 > 0.5. Weaker throws leave grounded
        // true, so aiming stays possible.
        if (finalForceDir.y>.5f)
        {
            grounded = false;
            if(OneTimePlatfotm &&passedPlatform!=null)
            {
                passedPlatform.GetComponent<Collider2D>().enabled = false;
            }
           
        }
    }
    public void DrawTrajectory()
    {
        BuildTrajectory(rb2D.position, finalForceDir, trajectory.pointsDensity, trajectory.trajectoryDuration);


        // Each dot sits at point i, faces point i+1 and takes the size of point i+1. The last
        // stored point therefore turns the last dot but is not drawn.
        for (int i = 0; i < trajectoryPoints.Length - 1; i++)
        {

            AllPoints[i].position = trajectoryPoints[i];
            AllPoints[i].up = trajectoryPoints[i + 1] - AllPoints[i].position;
            AllPoints[i].sizeDelta = pointSize[i + 1];

        }
    }

    public Vector3 CalculateTrajectoryPoint(Vector3 start, Vector3 startVelocity, float time)
    {
        // Position under constant acceleration, using the 3D Physics.gravity vector.
        return start + startVelocity * time + Physics.gravity * time * time * 0.5f;

    }

    public void BuildTrajectory(Vector3 start, Vector3 startVelocity, float dencity, float duration)
    {
        // i starts at 1, so the first point is one density step into the flight rather than at the
        // start. With the defaults, times 0.15 to 0.9 fill entries 0 to 5, and 1.05 exceeds the
        // duration and ends the loop.
        int i = 1;

        while (true)
        {
            time = dencity * i;

            if (time > duration)
            {
                break;
            }

            screenPos = Camera.main.WorldToScreenPoint(CalculateTrajectoryPoint(start, startVelocity, time));
            // Dots shrink along the arc: (1/0.15*2 - i)*0.5 adds about 6.2 to each size at i = 1
            // and about 3.7 at i = 6.
            sizeFactor = (1 / dencity * 2 - i) * 0.5f;
            sizeDelta = new Vector2(defaultSize.x + sizeFactor, defaultSize.y + sizeFactor);

            trajectoryPoints[i - 1] = screenPos;
            pointSize[i - 1] = sizeDelta;
            i++;
        }
    }

    private void OnCollisionExit2D(Collision2D target)
    {
        // Leaving a bowl while not grounded means a real throw, so the bowl's parent object is
        // removed and oneTime is reset so the next bowl can score. A weak throw that stays
        // grounded keeps its bowl.
        if (target.gameObject.tag == "Bowl" || target.gameObject.tag == "DiamondBowl" || target.gameObject.tag == "ClockPlusBowl")
        {
            if(!grounded)
            {
                Destroy(target.transform.parent.gameObject);
                oneTime = 0;
            }
        }
    }

   void OnCollisionEnter2D(Collision2D target)
    {
        if (target.gameObject.tag == "Bowl")
        {
            // Spawning runs before the bowlCount test, so that test sees a count that already
            // includes this landing.
            if (oneTime==0)
            {
                SoundController.instance.netJump.Play();
                SpwanController.instance.SpwanObject();
                grounded = true;

                target.gameObject.GetComponent<Animator>().Play("NetAnimation");
                // Skips scoring and the camera move for the first bowl, when bowlCount is 1.
                if (SpwanController.instance.bowlCount > 1)
                {
                    MainCamera.instance.MoveCameraUp(target.transform.position.y + 2);
                    GameObject plusFloatingOne = Instantiate(GamePlayController.instance.onePlusFlotingText, target.transform.position, Quaternion.identity);
                    Destroy(plusFloatingOne, .5f);

                    score += 1;
                    GamePlayController.instance.SetScore(score);
                }

                oneTime = 1;
            }
        }
        else if (target.gameObject.tag == "DiamondBowl")
        {
            if (oneTime==0)
            {
                SoundController.instance.netJump.Play();
                target.gameObject.GetComponent<Animator>().Play("NetAnimation");
                // Finds the child named "Diamond" and hides it; this bowl earns 10 points instead
                // of 1.
                target.transform.Find("Diamond").gameObject.SetActive(false);
                SpwanController.instance.SpwanObject();
                grounded = true;

                if (SpwanController.instance.bowlCount > 1)
                {
                    MainCamera.instance.MoveCameraUp(target.transform.position.y + 2);
                    GameObject plusFloatingTen = Instantiate(GamePlayController.instance.tenPlusFlotingText, target.transform.position, Quaternion.identity);
                    Destroy(plusFloatingTen, .5f);

                    SoundController.instance.diamond.Play();

                    score += 10;
                    GamePlayController.instance.SetScore(score);
                }

                oneTime = 1;
            }
        }
        else if (target.gameObject.tag == "ClockPlusBowl")
        {
            if (oneTime == 0)
            {
                SoundController.instance.netJump.Play();
                target.gameObject.GetComponent<Animator>().Play("NetAnimation");
                target.transform.Find("Clock").gameObject.SetActive(false);
                SpwanController.instance.SpwanObject();
                grounded = true;

                if (SpwanController.instance.bowlCount > 1)
                {
                    MainCamera.instance.MoveCameraUp(target.transform.position.y + 2);
                    // A clock bowl adds 10 seconds instead of score.
                    TimeController.instance.AddExtraSeconds();

                    GameObject plusFloatingTimer = Instantiate(GamePlayController.instance.tenPlusFlotingTimer, target.transform.position, Quaternion.identity);
                    Destroy(plusFloatingTimer, .5f);
                }

                oneTime = 1;
            }
        }

        if (target.gameObject.tag == "DieCollider")
        {
            GameObject deathParticle = Instantiate(GamePlayController.instance.playerDieParticle, gameObject.transform.position, Quaternion.identity);
            Destroy(deathParticle, .5f);

            // The ball is made static, invisible and still. GameOverPanel runs before the record
            // is saved here, but its panel reads the record 0.8 s later.
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            Color currColor = gameObject.GetComponent<SpriteRenderer>().color;
            currColor.a = 0;
            gameObject.GetComponent<SpriteRenderer>().color = currColor;
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

            GamePlayController.instance.GameOverPanel();

            if (PlayerPrefs.GetInt("Mode")==0)
            {
                if (score > GameController.instance.GetHighScore())
                {
                    GameController.instance.SetHighScore(score);
                }
            }
            else if(score > GameController.instance.GetHighScoreTimerMode())
            {
                GameController.instance.SetHighScoreTimerMode(score);
            }
        }
    }

    public bool IsGrounded()
    {
        return grounded;
    }
    public void SetAlive()
    {
        passedPlatform = null;
        gameObject.SetActive(true);
    }


}

/// <summary>
/// Inspector settings for the aim preview. pointsDensity is the time step between dots and
/// trajectoryDuration is the span covered, both in seconds of simulated flight.
/// </summary>
[System.Serializable]
public class Trajectory
{
    public RectTransform pointTransform; // an iamge that represents a part of the trajectory
    public float pointsDensity = .15f; // smaller values make points closer to each other
    public float trajectoryDuration = 1f; // change the trajectory length

}
