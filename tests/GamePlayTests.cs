/*
 * Checks the game scene through Play sessions driven by text steps: the loading screen, a level's
 * start, jumping and flipping, the trampoline, landings, crashes, the timer, pausing, the tutorial
 * pages, moving between levels and survival mode. Results are read from scene objects, Player1's
 * Rigidbody and Animator, GDK_GameController, GameManager and SaveData. In level 1 a landing
 * before its three-step tutorial is finished only moves the player to the next spawn; the level
 * completes on a landing after it, which is why several tests land, run Tutorial and land again.
 */
using System.Reflection;
using BrireLio.GameDevKit.GameController;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests
{
    /// <summary>
    /// Looked up again on each use, so they reach whatever the current scene holds.
    /// </summary>
    static Rigidbody Body => Play.At("Player1").GetComponent<Rigidbody>();
    static Animator Animator => Play.At("Player1").GetComponent<Animator>();
    static GDK_GameController Controller => Play.Find<GDK_GameController>();
    static string Scene => SceneManager.GetActiveScene().name;

    // Level 2: no tutorial; its brief is hidden at the start.
    static Play ToLevel2(Play play)
    {
        // Set before ToGame so the game opens on level 2.
        SaveData.Instance.Level = 2;
        return play.ToGame();
    }

    // Level 1's tutorial: each instruction shows a second after the last one is dismissed.
    static Play Tutorial(Play play)
    {
        // Waits 1.2 s, just over the one-second delay, so each instruction is up before its Ok is
        // tapped.
        for (int i = 1; i <= 3; i++) play.Do("wait 1.2", "tap Level1/Instruction" + i + "/Ok");
        return play;
    }

    [Fact]
    public void TheLoadingScreenFillsItsBarShowsNativeAdsAndActivatesTheGame()
    {
        using var play = new Play();
        play.Do("tap GDK_MainMenu.PlaySurvivalMode", "wait 1.5", "tap PlayerSelection/Play", "wait 0.7");
        Assert.Equal("LoadingScreen", Scene);
        Assert.True(play.Logged("[stand-in Facebook Audience Network] showing native ad") && play.Logged("[stand-in RavenAds] showing native ad"));
        // One second later the bar has grown but is not full, so it fills over time; about five
        // seconds after that GamePlay is active and the native ads are hidden.
        var bar = Play.At("LoadingScreen/LoadingBar").GetComponent<Image>();
        float early = bar.fillAmount;
        play.Do("wait 1");
        Assert.True(bar.fillAmount > early && bar.fillAmount < 1f);
        play.Do("wait 4");
        Assert.Equal("GamePlay", Scene);
        Assert.True(play.Logged("Hide Native Called"));
        Assert.Equal("GamePlayMusic", Play.At("SFXController/Music").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void ALevelStartsWithItsObjectsPlayerObjectiveTimerAndBriefAndTheNextSpawnAfterALanding()
    {
        using var play = new Play();
        play.ToGame();
        Assert.True(Play.Shown("Level1") && Play.Shown("Player1") && !Play.Shown("Player2"));
        Assert.Equal(new Vector3(0, 5, 0), Play.At("Player1").transform.position);
        Assert.Equal(new Vector3(0, 0, 15), Play.At("Level1/Trampoline").transform.position);
        Assert.Equal(("Land upright on the plane", "01:00"), (Play.Text("Canvas/Objective/Text"), Play.Text("Canvas/GameTimer/Text")));
        Assert.StartsWith("Level 1:", Play.Text("Canvas/LevelBrief/Text"));
        // After an upright landing and 2.5 s, Player1 stands at the next spawn, 10 further along z
        // than the start, with the brief closed and play resumed.
        play.Do("tap GDK_GameController.HideLevelBrief", "pose Player1 0 1 30 0", "hit Player1/Soldier Level1/Plane", "wait 2.5");
        Assert.Equal(new Vector3(0, 5, 10), Play.At("Player1").transform.position);
        Assert.False(Play.Shown("Canvas/LevelBrief"));
        Assert.Equal(GameState.GameResumed, GameManager.Instance.CurrentGameState);
        // Switching to player 2 swaps the shown model and the visible control panel, through
        // CanvasGroup alpha 0 and 1.
        play.Do("tap GDK_GameController.SwitchPlayer 2 true");
        Assert.True(Play.Shown("Player2") && !Play.Shown("Player1"));
        Assert.Equal((0f, 1f), (Play.At("Canvas/Player1Controls").GetComponent<CanvasGroup>().alpha, Play.At("Canvas/Player2Controls").GetComponent<CanvasGroup>().alpha));
    }

    [Fact]
    public void HoldAndReleaseJumpsAndTheArrowsFlip()
    {
        using var play = new Play();
        // While Jump is held the body is no longer kinematic and flipsit is on, but no force is
        // applied yet; the 600 upward push comes on release, and the Jump control is hidden.
        ToLevel2(play).Do("hold Jump", "wait 0.3");
        Assert.True(!Body.isKinematic && Animator.GetBool("flipsit") && Body.force == Vector3.zero);
        play.Do("release Jump");
        Assert.Equal(new Vector3(0, 600, 0), Body.force);
        Assert.True(Animator.GetBool("jump"));
        Assert.Equal(0f, Play.At("Canvas/Player1Controls/Jump").GetComponent<CanvasGroup>().alpha);
        // RotateBack gives negative x torque and the back-flip state; RotateFront gives positive
        // torque, sets the front flag, clears the back one and stops the flip animation.
        play.Do("hold RotateBack", "wait 0.2");
        Assert.True(Body.torque.x < 0 && Controller.BackFlipCheck && Animator.GetBool("flip"));
        play.Do("release RotateBack", "hold RotateFront", "wait 0.4", "release RotateFront");
        Assert.True(Body.torque.x > 0 && Controller.FrontFlipCheck && !Controller.BackFlipCheck && !Animator.GetBool("flip"));
    }

    [Fact]
    public void AJumpLeaningBackPushesBack()
    {
        using var play = new Play();
        // The pose with last value -30 adds -50 along z to the same 600 upward push an upright
        // jump gets.
        play.ToGame().Do("tap GDK_GameController.HideLevelBrief", "pose Player1 0 5 0 -30", "hold Jump", "release Jump");
        Assert.Equal(new Vector3(0, 600, -50), Body.force);
    }

    [Fact]
    public void TheTrampolineBouncesWithTheFlipBoostAndTheFrontTriggerForcesAJump()
    {
        using var play = new Play();
        play.ToGame().Do("tap GDK_GameController.HideLevelBrief", "hit Player1 Level1/Trampoline");
        // A plain bounce records an upward impulse of 18; after a back flip and a new pose the
        // bounce reads 38 upward and -0.5 on z, and clears the back-flip flag.
        Assert.Equal(new Vector3(0, 18, 0), Body.impulse);
        play.Do("hold RotateBack", "release RotateBack", "pose Player1 0 2 15 15", "hit Player1 Level1/Trampoline");
        Assert.Equal(new Vector3(0, 38, -0.5f), Body.impulse);
        Assert.False(Controller.BackFlipCheck);

        // Leaving the front trigger within 0.1 s changes nothing; staying in it 0.5 s takes the
        // upward impulse from 38 to 56.
        play.Do("enter Player1 Level1/FrontTrigger", "wait 0.1", "exit Player1 Level1/FrontTrigger", "wait 0.5");
        Assert.Equal(new Vector3(0, 38, -0.5f), Body.impulse);
        play.Do("enter Player1 Level1/FrontTrigger", "wait 0.5");
        Assert.Equal(new Vector3(0, 56, -0.5f), Body.impulse);
    }

    [Fact]
    public void LandingUprightCompletesTheLevelWithATimeRewardAndSavesProgress()
    {
        using var play = new Play();
        // With a last pose value of 5 this first landing still counts as upright: the land
        // animation plays and every constraint is frozen.
        play.ToGame().Do("tap GDK_GameController.HideLevelBrief", "pose Player1 0 1 30 5", "hit Player1/Soldier Level1/Plane");
        Assert.True(Animator.GetBool("land"));
        Assert.Equal(RigidbodyConstraints.FreezeAll, Body.constraints);
        play.Do("wait 2.5");
        Tutorial(play).Do("pose Player1 0 1 30 0", "hit Player1/Soldier Level1/Plane", "wait 3");
        Assert.True(Play.Shown("Canvas/LevelComplete") && Play.Shown("Canvas/RewardsPanel"));
        Assert.Equal(("200", 200), (Play.Text("Canvas/RewardsPanel/Coins"), SaveData.Instance.Coins));
        Assert.True(play.Logged("Analytics event LevelCompleted 1"));
        // A fresh instance reloaded from the save shows level 2 and 200 coins were written out,
        // not only kept in memory.
        SaveData.Instance = new SaveData();
        GDK_SaveLoad.LoadProgress();
        Assert.Equal((2, 200), (SaveData.Instance.Level, SaveData.Instance.Coins));
    }

    [Theory]
    [InlineData("wait 0", 200)]
    [InlineData("wait 25", 100)]
    [InlineData("wait 45", 50)]
    public void TheRewardFollowsTheShareOfTimeLeft(string wait, int coins)
    {
        using var play = new Play();
        play.ToGame().Do("tap GDK_GameController.HideLevelBrief", "pose Player1 0 1 30 0", "hit Player1/Soldier Level1/Plane", "wait 2.5");
        // The extra wait comes before the final landing, leaving less of the 60-second timer: no
        // wait pays 200, 25 s pays 100, 45 s pays 50.
        Tutorial(play).Do(wait, "pose Player1 0 1 30 0", "hit Player1/Soldier Level1/Plane", "wait 3");
        Assert.Equal(coins, SaveData.Instance.Coins);
    }

    /// <summary>
    /// The first row differs from a good landing only in its last pose value, 60 instead of 0; the
    /// others touch an obstacle trigger and the catcher at y -20.
    /// </summary>
    [Theory]
    [InlineData("pose Player1 0 1 30 60", "hit Player1/Soldier Level1/Plane")]
    [InlineData("pose Player1 0 3 25 0", "enter Player1 Level1/Obstacle")]
    [InlineData("pose Player1 0 -20 10 0", "hit Player1 FallCatcher")]
    public void ACrashTurnsThePlayerToARagdollAndFailsTheLevelWithTheReason(string pose, string contact)
    {
        using var play = new Play();
        play.ToGame();
        // Held before the crash so the same object can be checked after it is deactivated and a
        // ragdoll takes its place.
        var player = Play.At("Player1");
        play.Do("tap GDK_GameController.HideLevelBrief", pose, contact);
        Assert.False(player.activeSelf);
        Assert.Equal(Play.At("Ragdoll(Clone)").transform.position, player.transform.position);
        play.Do("wait 1.5");
        Assert.True(Play.Shown("Canvas/LevelFailed"));
        Assert.Equal("You crashed!", Play.Text("Canvas/ReasonPanel/Text"));
        // A failure does not advance the level.
        Assert.Equal(1, SaveData.Instance.Level);
        Assert.True(play.Logged("Analytics event LevelFailed 1"));
    }

    [Fact]
    public void TheTimerTurnsRedInTheLastSecondsAndRunningOutFailsTheLevel()
    {
        using var play = new Play();
        ToLevel2(play).Do("wait 27");
        // At 27 s the timer reads 00:16, still white; a second later it is red, and 17 s after
        // that time is up and the game is lost.
        Assert.Equal(("00:16", Color.white), (Play.Text("Canvas/GameTimer/Text"), Play.At("Canvas/GameTimer/Text").GetComponent<Text>().color));
        play.Do("wait 1");
        Assert.Equal(Color.red, Play.At("Canvas/GameTimer/Text").GetComponent<Text>().color);
        play.Do("wait 17");
        Assert.Equal(GameState.GameLoose, GameManager.Instance.CurrentGameState);
        Assert.True(Play.Shown("Canvas/LevelFailed"));
    }

    [Fact]
    public void PauseSettingsBriefAndTutorialPages()
    {
        using var play = new Play();
        var music = Play.At("SFXController/Music").GetComponent<AudioSource>();
        play.ToGame().Do("tap GDK_GameController.HideLevelBrief", "tap GDK_GameController.PauseGame");
        // Pausing sets timeScale near zero and stops the music, and the timer text does not change
        // over 3 s.
        Assert.True(Play.Shown("Canvas/PauseScreen") && Time.timeScale < 0.001f && !music.isPlaying);
        string timer = Play.Text("Canvas/GameTimer/Text");
        play.Do("wait 3");
        Assert.Equal(timer, Play.Text("Canvas/GameTimer/Text"));
        play.Do("tap GDK_GameController.ResumeGame");
        Assert.True(!Play.Shown("Canvas/PauseScreen") && Time.timeScale == 1f && music.isPlaying);
        play.Do("tap GDK_GameController.OpenSettings");
        Assert.True(Play.Shown("Canvas/SettingsScreen") && GameManager.Instance.CurrentGameState == GameState.GamePaused);
        // The tutorial has five pages: the left arrow shows from page 2, and after four taps the
        // right arrow is gone on page 5.
        play.Do("tap GDK_GameController.CloseSettings", "tap GDK_GameController.ShowTutorial", "tap Canvas/LevelBrief/Tutorial/TutorialRight");
        Assert.True(Play.Shown("Canvas/LevelBrief/Tutorial/Page2") && !Play.Shown("Canvas/LevelBrief/Tutorial/Page1") && Play.Shown("Canvas/LevelBrief/Tutorial/TutorialLeft"));
        play.Do("tap Canvas/LevelBrief/Tutorial/TutorialRight", "tap Canvas/LevelBrief/Tutorial/TutorialRight", "tap Canvas/LevelBrief/Tutorial/TutorialRight");
        Assert.True(Play.Shown("Canvas/LevelBrief/Tutorial/Page5") && !Play.Shown("Canvas/LevelBrief/Tutorial/TutorialRight"));
        play.Do("tap GDK_GameController.HideLevelBrief");
        Assert.False(Play.Shown("Canvas/LevelBrief"));
    }

    /// <summary>
    /// An upright landing on the given level's plane, then 3 s, enough for the result screen to
    /// show.
    /// </summary>
    static void Land(Play play, string level) => play.Do("tap GDK_GameController.HideLevelBrief", "pose Player1 0 1 30 0", "hit Player1/Soldier " + level + "/Plane", "wait 3");

    [Fact]
    public void NextLevelRetryBackAndTheGameCompleteScreenAtTheLastLevel()
    {
        using var play = new Play();
        play.ToGame();
        Land(play, "Level1");
        Tutorial(play);
        Land(play, "Level1");
        Assert.True(Play.Shown("Canvas/LevelComplete"));
        play.Do("tap GDK_GameController.LoadNextLevel", "wait 6");
        Assert.Equal(2, GameManager.Instance.CurrentLevel);
        Assert.True(Play.Shown("Level2") && !Play.Shown("Level1"));
        // The last pose value 60 makes this landing a crash; LoadCurrentLevel then restarts level
        // 2 with Player1 back.
        play.Do("pose Player1 0 1 30 60", "hit Player1/Soldier Level2/Plane", "wait 2", "tap GDK_GameController.LoadCurrentLevel", "wait 6");
        Assert.True(Play.Shown("Level2") && Play.Shown("Player1"));
        // Level 2 is the last level, so landing on it shows GameComplete instead of LevelComplete,
        // and going on from there opens the menu.
        Land(play, "Level2");
        Assert.True(Play.Shown("Canvas/GameComplete") && !Play.Shown("Canvas/LevelComplete"));
        play.Do("tap GDK_GameController.LoadNextLevel", "wait 6");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void BackLeavesTheGameForTheMenu()
    {
        using var play = new Play();
        play.ToGame().Do("tap GDK_GameController.LoadPreviousLevel", "wait 6");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void SurvivalModePlaysTheSurvivalLevelAndRunningOutOfTimeCompletesIt()
    {
        using var play = new Play();
        play.Do("tap GDK_MainMenu.PlaySurvivalMode", "wait 1.5", "tap PlayerSelection/Play", "wait 6");
        Assert.True(Play.Shown("SurvivalLevel") && !Play.Shown("Level1") && !Play.Shown("Canvas/Objective"));
        int survivalObjectives = 0, levelObjectives = 0;
        // Reads the controller's private fields by reflection; a wrong name makes GetField return
        // null and the call on it throw. The next two lines give the first objective of the
        // survival level and of level 1 fresh completion events that count calls, dropping any
        // listeners they had.
        object Field(string name) => typeof(GDK_GameController).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Controller);
        (((LevelData)Field("SurvivalLevel")).Objectives[0].OnObjectiveComplete = new UnityEvent()).AddListener(() => survivalObjectives++);
        (((LevelData[])Field("Levels"))[0].Objectives[0].OnObjectiveComplete = new UnityEvent()).AddListener(() => levelObjectives++);
        Assert.StartsWith("Level 3:", Play.Text("Canvas/LevelBrief/Text"));
        // Hiding the brief and waiting 31 s lets survival time run out, which completes the game
        // instead of failing it: only the survival objective fires, and the state stays
        // GameResumed.
        play.Do("tap GDK_GameController.HideLevelBrief", "wait 31");
        Assert.True(Play.Shown("Canvas/GameComplete") && !Play.Shown("Canvas/LevelComplete"));
        Assert.Equal(GameState.GameResumed, GameManager.Instance.CurrentGameState);
        Assert.Equal((1, 0), (survivalObjectives, levelObjectives));
    }

    [Fact]
    public void TheTutorialShowsEachInstructionInTurnThenCompletesItsObjective()
    {
        using var play = new Play();
        play.ToGame();
        Assert.Equal(1, GameManager.Instance.CurrentLevel);
        // The first instruction shows after 1.2 s and slows time to 0.2 until its Ok is tapped.
        play.Do("wait 1.2");
        Assert.Equal("Hold JUMP, then let go to jump.", Play.Text("Level1/Instruction1/Text"));
        Assert.Equal(0.2f, Time.timeScale);
        Assert.NotNull(Play.At("Level1/TutorialPanel/Jump"));
        play.Do("tap Level1/Instruction1/Ok");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Play.At("Canvas/Player1Controls/Jump"));
        play.Do("wait 1.2");
        Assert.True(Play.Shown("Level1/Instruction2") && !Play.Shown("Level1/Instruction1"));
        play.Do("tap Level1/Instruction2/Ok", "wait 1.2", "tap Level1/Instruction3/Ok");
        // Dismissing the third instruction completes one objective and changes the objective text.
        Assert.Equal(1, GameManager.Instance.Objectives);
        Assert.Equal("Follow the tutorial", Play.Text("Canvas/Objective/Text"));
    }
}
