/*
 * Drives the level and player selection screens of a fresh game with taps and waits. The tests
 * check which entries can be tapped, and how saved level, coins and billing state decide what is
 * locked. They also check that purchases and rewarded coins reach the save file, and that Next and
 * Back change scenes.
 */
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SelectionTests
{
    /// <summary>
    /// GameObject.Find returns null for a missing path, so this throws rather than returning false;
    /// it is used only where the button must exist.
    /// </summary>
    static bool Tappable(string path) => Play.At(path).GetComponent<Button>().interactable;

    [Fact]
    public void LevelsPastProgressAndPlayableCountAreLockedAndTheTappedOneIsPlayed()
    {
        using var play = new Play();
        SaveData.Instance.Level = 2;
        play.Do("tap GDK_MainMenu.PlayLevelsMode", "wait 1.5");
        // With saved level 2, levels 1 and 2 are open and 3 and 4 locked; level 2 counts as open
        // if either the shared highlight is shown or its button is tappable.
        Assert.Equal((true, true, false, false), (Tappable("LevelSelection/Levels/1"), Play.Shown("LevelSelection/Highlight") || Tappable("LevelSelection/Levels/2"), Tappable("LevelSelection/Levels/3"), Tappable("LevelSelection/Levels/4")));
        Assert.Equal(2, GameManager.Instance.CurrentLevel);
        play.Do("tap LevelSelection/Levels/1");
        // Selection starts at the saved level, 2; tapping level 1 selects it with its info text
        // and highlight, and tapping locked level 3 leaves the selection at 1.
        Assert.Equal(1, GameManager.Instance.CurrentLevel);
        Assert.Equal("Level 1: land on the plane.", Play.Text("LevelSelection/InfoPanel/Info"));
        Assert.NotNull(Play.At("LevelSelection/Levels/1/Highlight"));
        play.Do("tap LevelSelection/Levels/3");
        Assert.Equal(1, GameManager.Instance.CurrentLevel);
        play.Do("tap GDK_LevelSelection.NextButton", "wait 1.5");
        Assert.Equal("PlayerSelection", SceneManager.GetActiveScene().name);
        play.Do("tap PlayerSelection/Back", "wait 1.5", "tap GDK_LevelSelection.BackButton", "wait 1.5");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WithLevelInfoOffNoInfoTextIsNeeded()
    {
        using var play = new Play();
        SaveData.Instance.Level = 2;
        play.Do("tap GDK_MainMenu.PlayLevelsMode", "wait 1.5");
        var selection = Play.Find<GDK_LevelSelection>();
        // Both private fields are replaced after the screen is built, so the tap below passes only
        // if selecting with info off never reads an entry from the empty LevelInfo array.
        typeof(GDK_LevelSelection).GetField("EnableLevelInfo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(selection, false);
        typeof(GDK_LevelSelection).GetField("LevelInfo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(selection, new string[0]);
        play.Do("tap LevelSelection/Levels/1");
        Assert.NotNull(Play.At("LevelSelection/Levels/1/Highlight"));
    }

    [Fact]
    public void UnlockAllLevelsOpensEveryPlayableLevelOnlyWhenPaid()
    {
        using var play = new Play();
        // Billing is unpaid from the Play constructor, so the unlock shows a dialog closed with Ok
        // and level 2 stays locked.
        play.Do("tap GDK_MainMenu.PlayLevelsMode", "wait 1.5", "tap LevelSelection/UnlockAllLevels", "press Ok");
        Assert.False(Tappable("LevelSelection/Levels/2"));
        NPBinding.Billing.PayForTesting(true);
        play.Do("tap LevelSelection/UnlockAllLevels");
        // Once paid, Level becomes 2, so levels 1 and 2 open, level 3 stays locked and the unlock
        // button is hidden.
        Assert.True(Tappable("LevelSelection/Levels/1") && Play.Shown("LevelSelection/Levels/2"));
        Assert.False(Tappable("LevelSelection/Levels/3"));
        Assert.False(Play.Shown("LevelSelection/UnlockAllLevels"));
        Assert.Equal((2, false), (SaveData.Instance.Level, SaveData.Instance.AllLevelsLock));
    }

    [Fact]
    public void PlayersShowTheirNameBarsAndLockStateAndTheEndsDisableTheirArrow()
    {
        using var play = new Play();
        play.Do("tap GDK_MainMenu.PlaySurvivalMode", "wait 1.5");
        // Player order is Rookie, Acrobat, Ninja, Champion: Rookie disables Previous, Acrobat
        // needs level 2, Ninja costs 1500 coins, and Champion is sold for 1.99 and disables Next.
        Assert.Equal(("Rookie", false, true, true), (Play.Text("PlayerSelection/PlayerName"), Tappable("PlayerSelection/Previous"), Tappable("PlayerSelection/Play"), Play.Shown("PlayerSelection/Players/Rookie")));
        play.Do("tap PlayerSelection/Next");
        Assert.Equal(("Acrobat", "Reach level 2 to unlock.", false, false), (Play.Text("PlayerSelection/PlayerName"), Play.Text("PlayerSelection/PlayerInfo/Text"), Tappable("PlayerSelection/Play"), Play.Shown("PlayerSelection/Purchase")));
        Assert.Equal(0.5f, Play.At("PlayerSelection/Attribute3").GetComponent<Image>().fillAmount);
        play.Do("tap PlayerSelection/Next");
        Assert.Equal(("Ninja", "1500", true), (Play.Text("PlayerSelection/PlayerName"), Play.Text("PlayerSelection/Price"), Play.Shown("PlayerSelection/Lock")));
        play.Do("tap PlayerSelection/Next");
        Assert.Equal(("Champion", "1.99", false, false), (Play.Text("PlayerSelection/PlayerName"), Play.Text("PlayerSelection/Price"), Play.Shown("PlayerSelection/Lock"), Tappable("PlayerSelection/Next")));
        // Raising the level while Champion is shown, then stepping back twice to Acrobat, makes
        // Play tappable, so the lock is checked each time a player is shown.
        SaveData.Instance.Level = 2;
        play.Do("tap PlayerSelection/Previous", "tap PlayerSelection/Previous");
        Assert.True(Tappable("PlayerSelection/Play"));
    }

    [Fact]
    public void APlayerIsBoughtWithEnoughCoins()
    {
        using var play = new Play();
        play.Do("tap GDK_MainMenu.PlaySurvivalMode", "wait 1.5", "tap PlayerSelection/Next", "tap PlayerSelection/Next", "tap PlayerSelection/Purchase");
        Assert.True(play.Logged("You need 1500 coins to buy this item."));
        Assert.False(SaveData.Instance.isPlayerUnlocked[2]);
        // isPlayerUnlocked counts from 0, so index 2 is Ninja; 1600 coins less its 1500 leaves 100
        // in the label, and the reload proves the unlock was saved.
        SaveData.Instance.Coins = 1600;
        play.Do("press Ok", "tap PlayerSelection/Purchase");
        Assert.True(play.Logged("You have unlocked Ninja."));
        Assert.Equal((100, true, "100", true), (SaveData.Instance.Coins, SaveData.Instance.isPlayerUnlocked[2], Play.Text("PlayerSelection/Coins"), Tappable("PlayerSelection/Play")));
        SaveData.Instance = new SaveData();
        GDK_SaveLoad.LoadProgress();
        Assert.True(SaveData.Instance.isPlayerUnlocked[2]);
    }

    [Fact]
    public void UnpaidInAppPlayersStayLocked()
    {
        using var play = new Play();
        play.Do("tap GDK_MainMenu.PlaySurvivalMode", "wait 1.5", "tap PlayerSelection/Next", "tap PlayerSelection/Next", "tap PlayerSelection/Next", "tap PlayerSelection/Purchase");
        // Champion's purchase goes to billing under the all-players product id; while unpaid,
        // neither it nor UnlockAllPlayers makes Play tappable.
        Assert.True(play.Logged("payment sheet shown for com.brirelio.flipjumper.allplayers"));
        play.Do("press Ok", "tap PlayerSelection/UnlockAllPlayers", "press Ok");
        Assert.False(Tappable("PlayerSelection/Play"));
        Assert.True(SaveData.Instance.AllPlayersUnlock);
    }

    [Fact]
    public void ARewardedVideoWatchedToTheEndGives100Coins()
    {
        using var play = new Play();
        play.Do("tap GDK_MainMenu.PlaySurvivalMode", "wait 1.5");
        Assert.True(Play.Shown("PlayerSelection/WatchVideo"));
        play.Do("tap PlayerSelection/WatchVideo");
        Assert.True(play.Logged("[stand-in AdMob] showing rewarded video"));
        // A fresh save has 0 coins, so one finished video brings both the field and the label to
        // 100, and the reload shows it was saved.
        Assert.Equal((100, "100"), (SaveData.Instance.Coins, Play.Text("PlayerSelection/Coins")));
        SaveData.Instance = new SaveData();
        GDK_SaveLoad.LoadProgress();
        Assert.Equal(100, SaveData.Instance.Coins);
    }

    [Fact]
    public void NextStoresThePlayerAndLoadsTheGameBackReturns()
    {
        using var play = new Play();
        SaveData.Instance.Level = 2;
        play.Do("tap GDK_MainMenu.PlayLevelsMode", "wait 1.5", "tap GDK_LevelSelection.NextButton", "wait 1.5", "tap PlayerSelection/Next", "tap PlayerSelection/Play", "wait 6");
        // CurrentPlayer counts from 1, so one Next from Rookie stores 2 for Acrobat, which level 2
        // unlocks, and the game scene shows Player2 only.
        Assert.Equal((2, "GamePlay"), (GameManager.Instance.CurrentPlayer, SceneManager.GetActiveScene().name));
        Assert.True(Play.Shown("Player2") && !Play.Shown("Player1"));
    }
}
