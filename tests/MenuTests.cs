/*
 * Checks the main menu through Play sessions: the fade into the next scene, the settings and exit
 * screens and the back key, buying themes with coins, sharing and store links, the consent dialog,
 * failed in-app purchases, resetting the save and the volume sliders. Native dialogs are answered
 * with "press" steps, and saved state is checked by replacing SaveData.Instance and calling
 * GDK_SaveLoad.LoadProgress.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PlayFadesThenOpensTheNextScene()
    {
        using var play = new Play();
        play.Do("tap GDK_MainMenu.PlayLevelsMode", "wait 0.3");
        // 0.3 s in, the fader is partly shown and the scene has not changed; by 1.5 s the next
        // scene is active and the fader clear again.
        Assert.True(Play.Find<CanvasGroup>().alpha > 0f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        play.Do("wait 1.2");
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
        Assert.Equal(0f, Play.At("Fader").GetComponent<CanvasGroup>().alpha);

        // Survival mode opens PlayerSelection rather than LevelSelection.
        play.Do("tap GDK_LevelSelection.BackButton", "wait 1.5", "tap GDK_MainMenu.PlaySurvivalMode", "wait 1.5");
        Assert.Equal(GameMode.SurvivalMode, GameManager.Instance.CurrentGameMode);
        Assert.Equal("PlayerSelection", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SettingsAndExitScreensOpenAndCloseAndTheBackKeyAsksToExit()
    {
        using var play = new Play();
        bool quit = false;
        // Set when ExitGame quits the application.
        Application.quitting += () => quit = true;
        play.Do("tap GDK_MainMenu.OpenSettingsScreen");
        Assert.True(Play.Shown("MainMenu/SettingsScreen"));
        // With the settings closed, the back key opens the exit screen.
        play.Do("tap GDK_MainMenu.CloseSettingsScreen", "back");
        Assert.False(Play.Shown("MainMenu/SettingsScreen"));
        Assert.True(Play.Shown("MainMenu/ExitScreen"));
        play.Do("tap GDK_MainMenu.CloseExitScreen");
        Assert.False(Play.Shown("MainMenu/ExitScreen"));
        play.Do("tap GDK_MainMenu.ExitGame");
        Assert.True(quit);
    }

    [Fact]
    public void ThemesAreBoughtWithCoinsAndKept()
    {
        using var play = new Play();
        // Without enough coins theme 2 cannot be bought and stays locked.
        play.Do("tap GDK_MainMenu.ThemeCheck 2", "tap GDK_MainMenu.BuyBtnFunc");
        Assert.True(Play.Shown("MainMenu/NotEnoughCoinsPanel"));
        Assert.False(SaveData.Instance.BackGround2);

        // 3000 coins leave 500 after the purchase, so theme 2 costs 2500; it also becomes the
        // background.
        SaveData.Instance.Coins = 3000;
        play.Do("tap GDK_MainMenu.ThemeCheck 2");
        Assert.True(Play.Shown("MainMenu/BuyThemePanel"));
        play.Do("tap GDK_MainMenu.BuyBtnFunc");
        Assert.Equal((500, true, 2), (SaveData.Instance.Coins, SaveData.Instance.BackGround2, GameManager.Instance.BackGroundValue));
        Assert.False(Play.Shown("MainMenu/Themes/Theme2/Buy"));
        // The ?. turns a missing highlight into a failed comparison instead of an exception.
        Assert.Equal("Theme2", Play.At("MainMenu/Themes/Theme2/Highlight")?.transform.parent.name);
        SaveData.Instance = new SaveData();
        GDK_SaveLoad.LoadProgress();
        Assert.True(SaveData.Instance.BackGround2);

        play.Do("tap GDK_MainMenu.ThemeCheck 0");
        Assert.Equal(0, GameManager.Instance.BackGroundValue);
    }

    [Fact]
    public void ShareRateMoreGamesAndLikeUs()
    {
        using var play = new Play();
        play.Do("tap GDK_MainMenu.ShareGame");
        Assert.True(play.Logged("[stand-in share sheet] Flip Jumper - Google Play Store"));
        Assert.True(play.Logged("https://play.google.com/store/apps/details?id=com.brirelio.flipjumper"));
        // CLOSED reports success and opens an Ok dialog; CANCELLED opens no further dialog.
        play.Do("press CLOSED");
        Assert.True(play.Logged("Share Successfull"));
        play.Do("press Ok", "tap GDK_MainMenu.ShareGame", "press CANCELLED");
        Assert.Null(NPBinding.UI.OpenButtons);

        // On the default device Rate asks for a review; on an Amazon Fire model it opens the
        // Amazon store link instead.
        play.Do("tap GDK_MainMenu.RateGame", "tap GDK_MainMenu.OpenMoreGames", "tap GDK_MainMenu.LikeUs");
        Assert.True(play.Logged("review prompt"));
        Assert.True(play.Logged("OpenURL: https://play.google.com/store/apps/developer?id=BrireLio"));
        Assert.True(play.Logged("OpenURL: https://www.facebook.com/BrireLio"));
        play.Do("device Amazon Fire HD 8", "tap GDK_MainMenu.RateGame");
        Assert.True(play.Logged("OpenURL: amzn://apps/android?p=com.brirelio.flipjumper"));
        // Moves the device model off the Amazon one set above.
        SystemInfo.deviceModel = "Stand-in Android phone";
    }

    [Fact]
    public void ConsentIsAskedAndKept()
    {
        using var play = new Play();
        play.Do("tap GDK_MainMenu.PrivacyDialogue");
        // Accept stores 1 and Decline 0 under EasyMonetizer.Consent, and a relaunched app shows
        // its banner personalized or non-personalized to match.
        Assert.Equal(new[] { "Accept", "Decline" }, NPBinding.UI.OpenButtons);
        play.Do("press Accept");
        Assert.Equal(1, PlayerPrefs.GetInt("EasyMonetizer.Consent"));
        using (var again = Relaunch())
            Assert.True(again.Do("tap AdsManager.ShowBanner 0").Logged("showing smart banner ca-app-pub-731048225610/1001 at Bottom (personalized)"));
        play.Do("tap GDK_MainMenu.PrivacyDialogue", "press Decline");
        Assert.Equal(0, PlayerPrefs.GetInt("EasyMonetizer.Consent"));
        using (var again = Relaunch())
            Assert.True(again.Do("tap AdsManager.ShowBanner 0").Logged("(non-personalized)"));
    }

    // The app started again with the same save folder.
    static Play Relaunch()
    {
        // A new Play changes persistentDataPath, so the first session's folder is kept and put
        // back before booting; one engine step follows the boot before the session is returned.
        string folder = Application.persistentDataPath;
        var again = new Play(boot: false);
        Application.persistentDataPath = folder;
        GameScenes.Boot();
        EngineLoop.Step();
        return again;
    }

    [Fact]
    public void UnpaidInAppsUnlockNothingAndTellTheUser()
    {
        using var play = new Play();
        // Paying is not turned on here, so every purchase fails and restoring finds nothing.
        play.Do("tap GDK_MainMenu.RemoveAds");
        Assert.True(play.Logged("Purchase Failed"));
        play.Do("press Ok", "tap MainMenu/BuyAll", "press Ok", "tap GDK_MainMenu.RestorePurchases");
        Assert.True(play.Logged("No purchases to restore."));
        Assert.Equal((false, true, true, true), (SaveData.Instance.RemoveAds, SaveData.Instance.AllLevelsLock, SaveData.Instance.AllPlayersUnlock, SaveData.Instance.BuyAllInapps));
        Assert.True(Play.Shown("MainMenu/BuyAll"));
    }

    [Fact]
    public void ResetDeletesTheSaveAndBringsBackTheDefaults()
    {
        using var play = new Play();
        SaveData.Instance.Coins = 900;
        SaveData.Instance.Level = 2;
        GDK_SaveLoad.SaveProgress();
        // Resetting brings coins and level back to 0 and 1 and deletes SaveData.json.
        play.Do("tap GDK_MainMenu.ResetGame");
        Assert.Equal((0, 1), (SaveData.Instance.Coins, SaveData.Instance.Level));
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "SaveData.json")));
    }

    [Fact]
    public void VolumeSlidersChangeLiveSaveKeepsThemAndDiscardPutsThemBack()
    {
        using var play = new Play();
        var music = Play.At("SFXController/Music").GetComponent<AudioSource>();
        var effects = Play.At("SFXController/Effects").GetComponent<AudioSource>();
        // Sliders change the volumes at once; Discard puts both back to 1, while Save closes the
        // screen and writes the new value to the save.
        play.Do("tap GDK_MainMenu.OpenSettingsScreen", "slide MainMenu/SettingsScreen/Music 0.4", "slide MainMenu/SettingsScreen/Effects 0.6");
        Assert.Equal((0.4f, 0.6f), (music.volume, effects.volume));
        play.Do("tap MainMenu/SettingsScreen/Discard");
        Assert.Equal((1f, 1f), (music.volume, effects.volume));
        play.Do("tap GDK_MainMenu.OpenSettingsScreen", "slide MainMenu/SettingsScreen/Music 0.2", "tap MainMenu/SettingsScreen/Save");
        Assert.False(Play.Shown("MainMenu/SettingsScreen"));
        SaveData.Instance = new SaveData();
        GDK_SaveLoad.LoadProgress();
        Assert.Equal(0.2f, SaveData.Instance.MusicVolume);
    }
}
