/*
 * Plays the game scenes through host commands and checks aiming, throwing, landing, scoring, bonus
 * hoops, death, pausing, restarting and the countdown. Most tests seat the ball with "hit Bowl"
 * and then throw with GameTest.Land. Land presses at (540, 900) and drags to (440, 600), a pull of
 * (100, 300) screen pixels. Time passes only through "wait" commands.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayTests : GameTest
{
    Rigidbody2D Ball
    {
        get { return Player.instance.GetComponent<Rigidbody2D>(); }
    }

    [Fact]
    public void DraggingShowsFiveDotsAlongThePredictedFlightAndRightClickHidesThem()
    {
        // The button stays held after the move, so aiming is still in progress and the hand hint
        // is hidden.
        Run("click PlayGame", "hit Bowl", "press 540 900", "move 440 600");
        Assert.False(Shown("HandSign"));
        CanvasGroup dots = Find("TrajectoryHolder").GetComponent<CanvasGroup>();
        Assert.Equal(0.8f, dots.alpha);

        // The launch velocity is the pull scaled by its own length over 7500. With a length of
        // about 316.23, that gives about (4.216, 12.649).
        Vector3 impulse = new Vector3(100, 300, 0) * new Vector3(100, 300, 0).magnitude / 7500;
        Vector3[] points = Engine.Scene.Where(o => o.name == "TrajectoryPoint").Select(o => o.transform.position).ToArray();
        Assert.Equal(5, points.Length);
        for (int i = 0; i < points.Length; i++)
        {
            // The dots sit at 0.15 s steps, from 0.15 to 0.75 s. Each one is p + v·t + g·t²/2,
            // projected to the screen and compared to two decimal places.
            float time = .15f * (i + 1);
            Vector3 world = Player.instance.transform.position + impulse * time + Physics.gravity * time * time * .5f;
            Vector3 expected = Camera.main.WorldToScreenPoint(world);
            Assert.Equal(expected.x, points[i].x, 2);
            Assert.Equal(expected.y, points[i].y, 2);
        }

        // A right click cancels the aim. The later release then throws nothing, and the ball stays
        // in its hoop.
        Run("rightclick", "release");
        Assert.Equal(0, dots.alpha);
        Assert.True(Player.instance.grounded);
    }

    [Fact]
    public void ReleaseThrowsWithTheDragsImpulseAndOnlyAnUpwardImpulseOverHalfLeavesTheHoop()
    {
        // A 20-pixel pull gives a speed of 20·20/7500 ≈ 0.053, which is set on the ball but is too
        // weak to leave the hoop.
        Run("click PlayGame", "hit Bowl", "press 540 900", "move 540 880", "release");
        Assert.Equal(20 * 20 / 7500f, Ball.velocity.y, 4);
        Assert.True(Player.instance.grounded);

        Run("press 540 900", "move 440 600", "release");
        float length = new Vector3(100, 300, 0).magnitude;
        Assert.Equal(100 * length / 7500, Ball.velocity.x, 4);
        Assert.Equal(300 * length / 7500, Ball.velocity.y, 4);
        Assert.False(Player.instance.grounded);
        Assert.Equal(0, Find("TrajectoryHolder").GetComponent<CanvasGroup>().alpha);
        Assert.Contains("sound ballThrow", output.ToString());

        // A press and release with no drag gives a zero impulse.
        Run("hit Bowl", "press 540 900", "release");
        Assert.Equal(new Vector2(0, 0), Ball.velocity);
        Assert.True(Player.instance.grounded);
    }

    [Fact]
    public void LandingScoresFromTheSecondHoopSpawnsTheNextOppositeAndHigherAndMovesTheCamera()
    {
        Run("click PlayGame", "hit Bowl");
        GameObject firstHoop = Engine.Scene.First(o => o.name == "BowlHoop");
        Assert.Equal("NetAnimation", firstHoop.transform.Find("Bowl").GetComponent<Animator>().state);
        Assert.Contains("sound netJump", output.ToString());
        Assert.Equal(0, Player.instance.score);
        Assert.Equal(0, Camera.main.transform.position.y);

        Vector3 from = Player.instance.transform.position;
        // The next hoop is taken before landing. It must spawn 1 to 1.6 units to the right and 0.5
        // to 1.5 units above the ball.
        Vector3 next = Find("Bowl").transform.position;
        Assert.InRange(next.x, 1, 1.6f);
        Assert.InRange(next.y - from.y, .5f, 1.5f);

        Land("Bowl");
        Assert.Equal(1, Player.instance.score);
        Assert.Equal("1", TextOf("Score"));
        Assert.True(Shown("+1"));
        // The hoop the ball left is expected to compare equal to null once it is destroyed. The
        // new hoop appears on the opposite, left side.
        Assert.True(firstHoop == null);
        Assert.InRange(Find("Bowl").transform.position.x, -1.6f, -1);

        // After 1.1 s the camera rests two units above the hoop just landed in, and the "+1" popup
        // is gone.
        Run("wait 1.1");
        Assert.Equal(next.y + 2, Camera.main.transform.position.y, 3);
        Assert.False(Shown("+1"));
    }

    [Fact]
    public void DiamondHoopHidesItsDiamondAndGivesTen()
    {
        Run("click PlayGame", "hit Bowl");
        // The loop makes at most 300 throws, so a run that never spawns the bonus hoop still ends.
        LandUntilAHoopShows("DiamondBowl");
        int score = Player.instance.score;
        // The diamond is held before landing, because Find skips inactive objects and could not
        // reach it afterwards.
        GameObject diamond = Find("Diamond");
        Land("DiamondBowl");
        Assert.Equal(score + 10, Player.instance.score);
        Assert.False(diamond.activeSelf);
        Assert.True(Shown("+10"));
        Assert.Contains("sound diamond", output.ToString());
    }

    [Fact]
    public void ClockHoopAddsTenSecondsAndNoPoints()
    {
        Run("click PlayTimerGame", "hit Bowl");
        LandUntilAHoopShows("ClockPlusBowl");
        int score = Player.instance.score;
        TimeController timer = TimeController.instance;
        // The test pauses after the throw, so the time read next and the time at landing fall at
        // the same frozen moment.
        Run("press 540 900", "move 440 600", "release", "key Escape");
        int seconds = timer.minute * 60 + timer.second;
        Run("hit ClockPlusBowl");
        Assert.Equal(seconds + 10, timer.minute * 60 + timer.second);
        Assert.Equal(score, Player.instance.score);
        Assert.True(Shown("+10s"));
    }

    [Fact]
    public void DeathBreaksTheBallStoresTheHighScoreShowsThePanelAndThenTheInterstitial()
    {
        Run("click PlayGame", "hit Bowl");
        Land("Bowl");
        Run("hit DieCollider");
        // On death the ball freezes, fades out and breaks into pieces. The score is stored only as
        // the endless-mode high score.
        Assert.Equal(RigidbodyType2D.Static, Ball.bodyType);
        Assert.Equal(0, Player.instance.GetComponent<SpriteRenderer>().color.a);
        Assert.True(Shown("Piece0", "Piece3", "DieParticle"));
        Assert.Equal(10, Find("Piece0").GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(1, GameController.instance.GetHighScore());
        Assert.Equal(0, GameController.instance.GetHighScoreTimerMode());

        // The score panel is expected between 0.7 and 0.9 s after death, and the interstitial by
        // 1.5 s.
        Run("wait 0.7");
        Assert.False(Shown("ScorePanel"));
        Run("wait 0.2");
        Assert.True(Shown("ScorePanel"));
        Assert.Equal("1", TextOf("PanelScore"));
        Assert.Equal("1", TextOf("HighScore"));
        Assert.Equal(133 / 255f, Find("Background").GetComponent<SpriteRenderer>().color.r, 3);
        Assert.DoesNotContain("next-level-interstitial", output.ToString());
        Run("wait 0.6");
        Assert.Contains("Interstitial shown: next-level-interstitial", output.ToString());
    }

    [Fact]
    public void ARecordPlaysFourParticleStepsAndALowerScoreTwo()
    {
        Run("click PlayGame", "hit Bowl");
        Land("Bowl");
        // Beating the record from 0 to 1 plays all four particle steps. The restarted run's score
        // of 0 plays only the first and last.
        Run("hit DieCollider", "wait 5");
        Assert.True(Shown("Particle0", "Particle1", "Particle2", "Particle3"));

        Run("click Restart", "hit Bowl", "hit DieCollider", "wait 5");
        Assert.True(Shown("Particle0", "Particle3"));
        Assert.False(Shown("Particle1") || Shown("Particle2"));
        Assert.Equal("1", TextOf("HighScore"));
        Assert.Equal("0", TextOf("PanelScore"));
    }

    [Fact]
    public void EscapePausesUntilResumeAndNeitherPauseNorAimingAfterGameOver()
    {
        Run("click PlayGame", "hit Bowl", "key Escape", "press 540 900");
        Assert.True(Shown("PausePanel", "HandSign"));
        Assert.Equal(0, Time.timeScale);

        Run("click ResumeGame");
        Assert.False(Shown("PausePanel"));
        Assert.Equal(1, Time.timeScale);

        // After death, Escape no longer pauses and a press no longer starts an aim.
        Run("hit DieCollider", "key Escape", "press 540 900");
        Assert.False(Shown("PausePanel"));
        Assert.True(Shown("HandSign"));
    }

    [Fact]
    public void RestartReloadsWithAFreshScoreKeepingTheSettingsAndMainMenuReturns()
    {
        Run("click SoundButtonChangeMenu", "click PlayGame", "hit Bowl");
        Land("Bowl");
        Run("key Escape", "click Restart");
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Player.instance.score);
        Assert.Equal("0", TextOf("Score"));
        Assert.Equal(1, GameController.instance.GetSound());

        Run("click MainMenu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.True(Shown("SoundOff"));
    }

    [Fact]
    public void CountdownShowsOneSecondPerSecondAndKeepsItsHighScoreWhenTimeRunsOut()
    {
        Run("click PlayTimerGame", "hit Bowl");
        Land("Bowl");
        // One second shows 00:59. The level is still running at 59.9 s and complete at 60 s, and
        // it counts toward the timer-mode high score only.
        Run("wait 1");
        Assert.Equal("00:59", TextOf("Timer"));
        Run("wait 58.9");
        Assert.False(GamePlayController.instance.isLevelComplete);
        Run("wait 0.1");
        Assert.Equal("00:00", TextOf("Timer"));
        Assert.True(GamePlayController.instance.isLevelComplete);
        Assert.Equal(1, GameController.instance.GetHighScoreTimerMode());
        Assert.Equal(0, GameController.instance.GetHighScore());
    }

    [Fact]
    public void CountdownAddsTenAndTakesFiveSecondsAcrossTheMinuteAndEndsAtZero()
    {
        // 60 − 5 + 10 = 65 seconds, shown as 01:05 across the minute.
        Run("click PlayTimerGame", "wait 5", "click AddExtraSeconds");
        Assert.Equal("01:05", TextOf("Timer"));
        // 65 − 2 − 5 = 58 seconds.
        Run("wait 2", "click MinusFiveSeconds");
        Assert.Equal("00:58", TextOf("Timer"));
        Assert.False(GamePlayController.instance.isLevelComplete);

        // 58 − 55 leaves 3 seconds, and taking five stops the clock at 00:00 and ends the level.
        Run("wait 55", "click MinusFiveSeconds");
        Assert.Equal("00:00", TextOf("Timer"));
        Assert.True(GamePlayController.instance.isLevelComplete);
        // Further waiting keeps the timer at zero, and the interstitial shows exactly once.
        Run("wait 3");
        Assert.Equal("00:00", TextOf("Timer"));
        Assert.Single(output.ToString().Split('\n'), line => line == "Interstitial shown: next-level-interstitial");

        // After restart, 60 − 55 − 5 lands exactly on zero. The level is expected to be complete
        // by one further second.
        Run("click Restart", "wait 55", "click MinusFiveSeconds");
        Assert.Equal("00:00", TextOf("Timer"));
        Run("wait 1");
        Assert.True(GamePlayController.instance.isLevelComplete);
    }

    [Fact]
    public void TimeOverEndsTheCountdownAtOnce()
    {
        Run("click PlayTimerGame", "click TimeOver");
        Assert.Equal("00:00", TextOf("Timer"));
        Assert.True(GamePlayController.instance.isLevelComplete);
    }
}
