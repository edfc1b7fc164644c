/*
 * Drives the menu scene through host commands and checks the stored sound and music settings, the
 * settings button, the exit prompt, the more-games panel and the two play modes. The tests expect
 * a fresh Host to open on the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuShowsTheStoredSettingsAndItsControllersLiveOnAcrossScenes()
    {
        // Both controllers are taken before any scene change, so the Assert.Same checks below show
        // that one instance serves the menu, GamePlay and the menu again.
        GameController game = GameController.instance;
        SoundController sound = SoundController.instance;
        Assert.True(Shown("SoundOn", "MusicOn"));
        Assert.False(sound.menu.mute);
        Assert.True(sound.game.mute);

        // One click turns music off, and the round trip through GamePlay rebuilds the menu, which
        // must then show the stored MusicOff state.
        Run("click MusicButtonChangeMenu", "click PlayGame", "click MainMenu");

        Assert.Same(game, GameController.instance);
        Assert.Same(sound, SoundController.instance);
        Assert.True(Shown("SoundOn", "MusicOff"));
        Assert.False(Shown("MusicOn"));
        Assert.True(sound.menu.mute);
    }

    [Fact]
    public void SettingButtonAlternatesItsTwoAnimations()
    {
        Animator animator = Find("SettingButton").GetComponent<Animator>();
        // The first click plays SettingButton, and each later click switches to the other
        // animation.
        Run("click Setting");
        Assert.Equal("SettingButton", animator.state);
        Run("click Setting");
        Assert.Equal("SettingButtonReturn", animator.state);
        Run("click Setting");
        Assert.Equal("SettingButton", animator.state);
    }

    [Fact]
    public void SoundAndMusicTogglesAreStoredAndMuteTheSourcesInTheCountdownScene()
    {
        SoundController sound = SoundController.instance;
        // One click stores sound as 1, the off state, which at once shows SoundOff and mutes the
        // click source.
        Run("click SoundButtonChangeMenu");
        Assert.Equal(1, GameController.instance.GetSound());
        Assert.True(Shown("SoundOff"));
        Assert.False(Shown("SoundOn"));
        Assert.True(sound.buttonClick.mute);

        Run("click MusicButtonChangeMenu", "click MusicButtonChangeMenu");
        Assert.Equal(0, GameController.instance.GetMusic());
        Assert.True(Shown("MusicOn"));

        // The countdown starts straight from the menu here. With sound 1 and music 0, every effect
        // source is muted while the gameplay music plays.
        Run("click PlayTimerGame");
        Assert.True(sound.menu.mute);
        Assert.False(sound.game.mute);
        Assert.True(sound.netJump.mute && sound.ballThrow.mute && sound.die.mute && sound.diamond.mute);
        // The first landing would log a netJump sound, so its absence shows that the mute holds.
        Run("hit Bowl");
        Assert.DoesNotContain("sound netJump", output.ToString());
    }

    [Fact]
    public void EscapeOpensTheExitPromptUnlessAnOverlayShowsAndQuitEndsTheGame()
    {
        Run("key Escape");
        Assert.True(Shown("exitPanel", "backPanel"));
        Run("click Cancle");
        Assert.False(Shown("exitPanel") || Shown("backPanel"));
        Run("click Exit");
        Assert.True(Shown("exitPanel"));
        Assert.False(Shown("backPanel"));

        Run("click Cancle", "click OpenPlayModePanel", "key Escape");
        Assert.False(Shown("exitPanel"));

        // The stub Application.Quit prints its name and sets the engine's quit flag, after which
        // Run is expected to return false.
        Assert.False(host.Run("click QuiteApplication"));
        Assert.Contains("Application.Quit", output.ToString());
    }

    [Fact]
    public void MoreGamesPanelShowsAndHidesAndOpensTheLink()
    {
        Run("click MoreGamePanelAction true", "key Escape");
        Assert.True(Shown("MoreGamePanel"));
        Assert.False(Shown("exitPanel"));
        // OpenURL only prints the link in this run, so the console text is the evidence.
        Run("click MoreGamePanelAction false", "click OpengameLink http://localhost/more");
        Assert.False(Shown("MoreGamePanel"));
        Assert.Contains("Application.OpenURL http://localhost/more", output.ToString());
    }

    [Fact]
    public void PlayGameStoresTheEndlessModeShowsTheInterstitialAndLoadsGamePlay()
    {
        Run("click OpenPlayModePanel");
        Assert.True(Shown("GamePlayMode"));
        Run("click PlayGame");
        // Mode 0 marks endless play; the countdown test expects 1.
        Assert.Equal(0, PlayerPrefs.GetInt("Mode"));
        Assert.Contains("Interstitial shown: menu-interstitial", output.ToString());
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayTimerGameStoresTheCountdownModeAndStartsAtOneMinute()
    {
        Run("click OpenPlayModePanel", "click PlayTimerGame");
        Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
        Assert.Contains("Interstitial shown: menu-interstitial", output.ToString());
        Assert.Equal("TimerGamePlay", SceneManager.GetActiveScene().name);
        Assert.Equal("01:00", TextOf("Timer"));
    }
}
