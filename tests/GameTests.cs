/*
 * Plays levels through Game.Build and Game.Command and checks the resulting objects, timer, music
 * and printed lines. Play builds a level and runs commands, Run adds commands to the same build,
 * and both return what was printed, since sounds, animator triggers and ads appear only as console
 * lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests run one at a time on the engine's static state.
public class GameTests
{
    static UIManager UI => UIManager.instance;
    static AudioSource Music => SoundManager.Instance.GetComponent<AudioSource>();
    static string TimerText => UI.Timer.GetComponent<Text>().text;
    static string Scene => SceneManager.GetActiveScene().name;
    static string Texture => GameObject.Find("Model").GetComponent<Renderer>().material.mainTexture.name;
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Points Console at a fresh StringWriter, which stays the output until the next capture, and
    /// returns what the action printed.
    /// </summary>
    static string Log(Action action)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    static string Run(params string[] commands) => Log(() => Array.ForEach(commands, Game.Command));

    static string Play(int level, params string[] commands) => Log(() => Game.Build(level)) + Run(commands);

    [Fact]
    public void LevelStartShowsTheObjectiveAndStones()
    {
        // Level 1 leaves its music playing, so the checks show that building level 3 starts with
        // it stopped.
        Play(1, "UI ObjectiveOKButton");
        var log = Play(3);
        Assert.Equal(UI.Objectives[2], UI.InstructionText.text);
        Assert.All(GamePlayManager.Instance.GamePlayLevelSetup[2].Stones, s => Assert.True(s.activeSelf));
        Assert.False(Music.isPlaying || Shown("MiniMap"));
        Assert.Contains("ad: banner", log);
    }

    [Fact]
    public void ObjectiveOkPlaysTheLevelTrack()
    {
        var log = Play(1, "UI ObjectiveOKButton");
        Assert.Equal("BackGroundMusicGP", Music.clip.name);
        Assert.True(Music.isPlaying && Shown("MiniMap") && Shown("Timer"));
        Assert.Contains("sound: ButtonPressed", log);
    }

    [Fact]
    public void CountdownReadsMinutesAndStandsWhileTimeIsStopped()
    {
        // Level 1 lasts 125 s, so one second in reads 02:04; paused seconds do not count, and
        // three resumed ones reach 02:01.
        Play(1, "UI ObjectiveOKButton", "wait 1");
        Assert.Equal("02:04", TimerText);
        Run("UI PauseClick", "wait 3");
        Assert.Equal("02:04", TimerText);
        Run("UI ResumeGame", "wait 3");
        Assert.Equal("02:01", TimerText);
    }

    [Fact]
    public void StonesCountOnceForThePlayerAndTheLastWins()
    {
        // On level 3, Stone1 and Stone2 find that level's stones, the only active ones. The player
        // taking Stone1 twice and Car2 touching Stone2 do not finish the level; the stone form
        // taking Stone2 does.
        Play(3, "Stone1 OnTriggerEnter man", "Stone1 OnTriggerEnter man", "Stone2 OnTriggerEnter Car2");
        Assert.True(!Shown("Stone1") && Shown("Stone2"));
        Assert.False(Shown("LevelupPanel"));
        Run("UI ConvertPress", "Stone2 OnTriggerEnter stone");
        Assert.True(Shown("LevelupPanel"));
    }

    [Theory]
    [InlineData(9, true)]
    [InlineData(10, false)]
    public void LevelUpSavesTheLevelAndShowsThePanel(int level, bool next)
    {
        // PlayerPrefs outlives tests, so the saved level is cleared first. Level 9 offers Next but
        // level 10, the last of ten, does not; replaying level 3 afterwards keeps the saved value
        // at the higher level.
        PlayerPrefs.SetInt("LevelCompleted", 0);
        var log = Play(level, "UI ObjectiveOKButton", "UI LevelUp");
        Assert.Equal(level, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.False(Music.isPlaying || Shown("MiniMap") || Time.timeScale > 0);
        Assert.Equal(next, Shown("Next"));
        Assert.Contains("sound: LevelPass\nad: interstitial", log);
        Play(3, "UI LevelUp");
        Assert.Equal(level, PlayerPrefs.GetInt("LevelCompleted"));
    }

    [Fact]
    public void NinthHitNotTheEighthEndsTheGame()
    {
        // Eight hits take the bar from 1 to 0.2, a tenth each, without ending the game; the ninth
        // hit ends it.
        Play(1, Enumerable.Repeat("UI RobotHit", 8).ToArray());
        Assert.Equal(0.2f, UI.PlayerPower.fillAmount, 3);
        Assert.False(Shown("GameOverPanel"));
        Run("UI RobotHit");
        Assert.True(Shown("GameOverPanel"));
    }

    [Fact]
    public void CountdownAtZeroEndsTheGame()
    {
        Play(1, "UI ObjectiveOKButton", "wait 127");
        Assert.False(Shown("GameOverPanel"));
        // The game ends between 127 and 128 s after the objective is accepted, and the fail sound
        // comes before the interstitial ad.
        var log = Run("wait 1");
        Assert.Equal("00:00", TimerText);
        Assert.True(Shown("GameOverPanel"));
        Assert.False(Music.isPlaying || Shown("MiniMap") || Time.timeScale > 0);
        Assert.Contains("sound: LevelFailed\nad: interstitial", log);
    }

    [Fact]
    public void PauseScalesThePopupAndResumeHidesItAgain()
    {
        // Time is stopped, so the popup grows on unscaled time: 0.24 s is 12 frames and brings its
        // scale to 0.78.
        var log = Play(1, "UI PauseClick", "wait 0.24");
        var popup = UI.PausePanel.transform.GetChild(0);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0.78f, popup.localScale.x, 2);
        Assert.Contains("sound: ButtonPressed\nad: interstitial", log);
        Run("wait 0.3", "UI ResumeGame", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, popup.localScale.x);
        Assert.True(!Shown("PausePanel") && Shown("MiniMap"));
        Run("UI PauseClick");
        Assert.True(Shown("PausePanel"));
        Run("UI ResumeGame", "UI setting");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ControlsTriggerTheAnimator()
    {
        var log = Play(1, "UI RobotPunchPressed", "UI RobotKickPressed");
        Assert.True(UI.PunchPressed && UI.KickPressed);
        log += Run("UI RobotPunchUnpressed", "UI RobotKickUnPressed", "UI RobotJump");
        Assert.False(UI.PunchPressed || UI.KickPressed);
        Assert.Contains("Player animator: Punch\nPlayer animator: Kick\nPlayer animator: JumpTrigger", log);
    }

    [Fact]
    public void ConvertHoldsTheStoneFormUntilTheOverlayRunsOut()
    {
        var log = Play(1, "UI ConvertPress");
        var overlay = UI.ConvertBtn.transform.GetChild(0).GetComponent<Image>();
        Assert.Equal(1, overlay.fillAmount);
        Assert.False(UI.ConvertBtn.GetComponent<Button>().enabled);
        Assert.Contains("sound: Convert", log);
        // The stone form lasts between 23.8 and 23.9 s, after which the man returns with the
        // overlay empty; 24 s after a second convert, the button is unlocked again.
        Run("wait 23.8");
        Assert.True(Shown("stone") && !Shown("man"));
        Run("wait 0.1");
        Assert.True(Shown("man") && !Shown("stone") && overlay.fillAmount <= 0.01f);
        Run("UI ConvertPress", "wait 24");
        Assert.True(Shown("man") && UI.ConvertBtn.GetComponent<Button>().enabled);
    }

    [Theory]
    [InlineData("LevelUpNext", "LevelSelection", "BackGroundMusicMainMenu")]
    [InlineData("HomePressed", "MainMenu", "BackGroundMusicGP")]
    public void LeavingTheLevelRestoresTime(string button, string scene, string music)
    {
        // From a paused level both exits restore timeScale to 1; HomePressed leaves the level
        // track as the loaded clip.
        Play(1, "UI ObjectiveOKButton", "UI PauseClick");
        Assert.Contains("sound: ButtonPressed", Run("UI " + button));
        Assert.Equal(scene, Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(music, Music.clip.name);
    }

    [Fact]
    public void EffectsKillOnlyTheMafiaMemberTheyTouch()
    {
        // Effects receive messages only while active, which converting and jumping bring about;
        // Car2 kills nothing, and Mafia1 dies alone.
        var log = Play(1, "UI ConvertPress", "UI RobotJump", "Effects OnTriggerEnter Car2", "Effects OnTriggerEnter Mafia1");
        Assert.True(!Shown("Mafia1") && Shown("Mafia2"));
        Assert.Contains("sound: Death", log);
    }

    [Theory]
    [InlineData("man", true)]
    [InlineData("stone", true)]
    [InlineData("Car2", true)]
    [InlineData("Mafia1", false)]
    public void TrafficStandsWhileThePlayerOrACarIsInItsTrigger(string other, bool stands)
    {
        // An empty command is skipped, so only the stone case converts. An exit by Mafia2, which
        // never entered, must not release the car; the real exit must.
        Play(1, other == "stone" ? "UI ConvertPress" : "", "wait 1", "CarTrigger OnTriggerEnter " + other);
        var car = GameObject.Find("Car").transform;
        var tyre = GameObject.Find("Tyre1").transform;
        var (x, angle) = (car.position.x, tyre.eulerAngles.x);
        Run("CarTrigger OnTriggerExit Mafia2", "wait 1");
        Assert.Equal(stands, car.position.x == x && tyre.eulerAngles.x == angle);
        Run("CarTrigger OnTriggerExit " + other, "wait 1");
        Assert.NotEqual(x, car.position.x);
    }

    [Fact]
    public void AReloadedSceneKeepsTheFirstAudioClipsSource()
    {
        Play(1);
        var first = AudioClipsSource.Instance;
        var clip = first._ButtonPressed;
        // The second build's AudioClipsSource compares equal to null, while Instance and its clips
        // stay the first.
        Assert.True(Game.Build(1) == null);
        Assert.Same(first, AudioClipsSource.Instance);
        Assert.Same(clip, AudioClipsSource.Instance._ButtonPressed);
    }

    [Fact]
    public void VehicleTexturesWrapAtBothEnds()
    {
        // Left from Red wraps to Green; OnLeftRight then steps from Green to Red to Blue.
        var log = Play(1, "Vehicle OnLeftClick");
        Assert.Equal("Green", Texture);
        Run("Vehicle OnLeftRight");
        Assert.Equal("Red", Texture);
        Run("Vehicle OnLeftRight");
        Assert.Equal("Blue", Texture);
        Assert.Contains("sound: ButtonPressed", log);
        Assert.Contains("watch video Clicked", Run("Vehicle OnWatchVideoClick"));
        Run("Vehicle OnBackClick");
        Assert.Equal("LevelSelection", Scene);
    }
}
