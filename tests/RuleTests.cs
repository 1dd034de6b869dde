/*
 * Checks two rules against a freshly started game: which ad network each interstitial sequence
 * picks on successive calls, and that saved progress loads back while an edited save file is
 * refused.
 */
using BrireLio.EasyMonetizer;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void AltSequenceSwapsWhichNetworkGoesFirstOnEachCall()
    {
        using var play = new Play();
        EasyMonetizer.Instance.ShowInterstitialAd(0);
        EasyMonetizer.Instance.ShowInterstitialAd(0);
        EasyMonetizer.Instance.ShowInterstitialAd(1);
        EasyMonetizer.Instance.ShowInterstitialAd(1);
        // All log lines with the phrase are counted, so the four calls must log exactly four
        // shows: sequence 0 gives AdMob then Unity Ads, and sequence 1 gives Facebook twice.
        var shows = play.Log.FindAll(l => l.Contains("showing interstitial"));
        Assert.Equal(4, shows.Count);
        Assert.Contains("[stand-in AdMob]", shows[0]);
        Assert.Contains("[stand-in Unity Ads]", shows[1]);
        Assert.Contains("[stand-in Facebook", shows[2]);
        Assert.Contains("[stand-in Facebook", shows[3]);
    }

    [Fact]
    public void SaveRoundTripsEveryFieldAndATamperedFileIsRefused()
    {
        using var play = new Play(boot: false);
        SaveData.Instance = new SaveData { Coins = 750, Level = 3, MusicVolume = 0.25f, BackGround2 = true };
        SaveData.Instance.isPlayerUnlocked.Add(true);
        GDK_SaveLoad.SaveProgress();
        SaveData.Instance = new SaveData();
        GDK_SaveLoad.LoadProgress();
        Assert.Equal((750, 3, 0.25f, true, 1), (SaveData.Instance.Coins, SaveData.Instance.Level, SaveData.Instance.MusicVolume, SaveData.Instance.BackGround2, SaveData.Instance.isPlayerUnlocked.Count));

        string file = System.IO.Path.Combine(Application.persistentDataPath, "SaveData.json");
        // Only the Coins text is changed while the stored hash is not, so loading logs the
        // mismatch and Coins stays at a fresh SaveData's 0.
        System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(file).Replace("\"Coins\":750", "\"Coins\":99999"));
        SaveData.Instance = new SaveData();
        GDK_SaveLoad.LoadProgress();
        Assert.Equal(0, SaveData.Instance.Coins);
        Assert.True(play.Logged("does not match its hash"));
    }
}
