/*
 * Runs the store, in-app purchases and ads of a fresh game with billing set paid or unpaid, and
 * checks the results through SaveData, on-screen text, audio sources and the log. Purchases either
 * spend coins after a confirm dialog or go through billing, and the tests move on by pressing
 * dialog buttons by label. Ad checks count log lines per network, so an assertion on an unchanged
 * count relies on no other interstitial being logged in between.
 */
using System.Reflection;
using BrireLio.EasyMonetizer;
using UnityEngine;
using Xunit;

public class StoreAndAdsTests
{
    [Fact]
    public void TheStoreSellsVirtualItemsAfterTheConfirmDialogAndCoinPacksThroughBilling()
    {
        using var play = new Play();
        play.Do("tap MainMenu/Store");
        Assert.True(Play.Shown("Store/StorePanel"));
        // The Shield costs 1500: with 0 coins it is refused, with 2000 Cancel leaves 2000, and
        // Purchase leaves 500 in both the label and SaveData.
        Assert.Equal(("Shield", "1500"), (Play.Text("Store/StorePanel/Shield/Name"), Play.Text("Store/StorePanel/Shield/Price")));
        play.Do("tap Store/StorePanel/Shield");
        Assert.True(play.Logged("You don't have enough Coin."));
        SaveData.Instance.Coins = 2000;
        play.Do("press Ok", "tap Store/StorePanel/Shield");
        Assert.True(play.Logged("Do you want to buy Shield for 1500 Coin?"));
        play.Do("press Cancel");
        Assert.Equal(2000, SaveData.Instance.Coins);
        play.Do("tap Store/StorePanel/Shield", "press Purchase");
        Assert.True(play.Logged("Shield Added to Your Inventory !"));
        Assert.Equal(("500", 500), (Play.Text("Store/StorePanel/Coins"), SaveData.Instance.Coins));
        Assert.Equal("VirtualItemPurchased", Play.At("SFXController/Effects").GetComponent<AudioSource>().lastOneShot.name);
        play.Do("press Ok", "tap Store/StorePanel/ChestofCoins");
        // Billing is unpaid, so the coin pack only shows its payment sheet and the 500 coins stay
        // as they were.
        Assert.True(play.Logged("payment sheet shown for com.brirelio.flipjumper.coins5000"));
        Assert.Equal(500, SaveData.Instance.Coins);
        play.Do("press Ok", "tap Store/StorePanel/Close");
        Assert.False(Play.Shown("Store/StorePanel"));
    }

    [Fact]
    public void APaidCoinPackCreditsThePackThatWasBought()
    {
        using var play = new Play();
        NPBinding.Billing.PayForTesting(true);
        play.Do("tap MainMenu/Store", "tap Store/StorePanel/ChestofCoins");
        Assert.Equal(5000, SaveData.Instance.Coins);
        Assert.True(play.Logged("5000 coins added to your wallet!"));
        play.Do("press Ok", "tap Store/StorePanel/BagofCoins");
        // From 0 coins the chest adds 5000, and the bag then brings 5000 to 6000, so the bag is
        // worth 1000.
        Assert.Equal(6000, SaveData.Instance.Coins);
    }

    /// <summary>
    /// Each row gives a product and the flags expected after paying for it. As the rows read,
    /// AllLevelsLock stays true until product 1 or 3 is bought, and AllPlayersUnlock stays true
    /// until product 2 or 3 is bought. Only product 3 clears BuyAllInapps and hides the main menu's
    /// BuyAll button.
    /// </summary>
    [Theory]
    [InlineData(0, true, true, true, true)]
    [InlineData(1, false, false, true, true)]
    [InlineData(2, false, true, false, true)]
    [InlineData(3, true, false, false, false)]
    public void APaidInAppUnlocksWhatItSells(int product, bool removeAds, bool levelsLocked, bool playersLocked, bool buyAllOffered)
    {
        using var play = new Play();
        NPBinding.Billing.PayForTesting(true);
        GDK_InAppController.Instance.BuyInAppProduct(product);
        Assert.Equal((removeAds, levelsLocked, playersLocked, buyAllOffered),
            (SaveData.Instance.RemoveAds, SaveData.Instance.AllLevelsLock, SaveData.Instance.AllPlayersUnlock, SaveData.Instance.BuyAllInapps));
        Assert.Equal(buyAllOffered, Play.Shown("MainMenu/BuyAll"));
        // Billing is turned back to unpaid before reloading, and RemoveAds must still match what
        // was bought.
        NPBinding.Billing.PayForTesting(false);
        SaveData.Instance = new SaveData();
        GDK_SaveLoad.LoadProgress();
        Assert.Equal(removeAds, SaveData.Instance.RemoveAds);
    }

    [Fact]
    public void APaidPurchaseIsRestoredAndAllPlayersOpenInThePlayerSelection()
    {
        using var play = new Play();
        NPBinding.Billing.PayForTesting(true);
        GDK_InAppController.Instance.BuyInAppProduct(0);
        // RemoveAds is cleared by hand, so the restore, with billing still paid, has to set it
        // again.
        SaveData.Instance.RemoveAds = false;
        play.Do("tap GDK_MainMenu.RestorePurchases");
        Assert.True(SaveData.Instance.RemoveAds);
        // Billing is still paid, so UnlockAllPlayers from Acrobat opens Play at once and hides
        // both the unlock button and the lock info.
        play.Do("tap GDK_MainMenu.PlaySurvivalMode", "wait 1.5", "tap PlayerSelection/Next", "tap PlayerSelection/UnlockAllPlayers");
        Assert.True(Play.At("PlayerSelection/Play").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.False(Play.Shown("PlayerSelection/UnlockAllPlayers") || Play.Shown("PlayerSelection/PlayerInfo"));
    }

    [Fact]
    public void SceneAdsFollowEachScenesSequenceAndTypeAndStopAfterRemoveAds()
    {
        using var play = new Play();
        // The half-second wait comes before any tap; the first visit to LevelSelection uses
        // sequence 1 and Facebook, and RavenAdsCounter reads 2 afterwards.
        play.Do("wait 0.5", "tap GDK_MainMenu.PlayLevelsMode", "wait 1.5");
        Assert.True(play.Logged("Sequence ID : 1 | Scene : LevelSelection") && play.Logged("[stand-in Facebook Audience Network] showing interstitial"));
        Assert.Equal(2, SaveData.Instance.RavenAdsCounter);
        play.Do("tap GDK_LevelSelection.BackButton", "wait 1.5", "tap GDK_MainMenu.PlayLevelsMode", "wait 1.5");
        // The second round trip logs the house ad for LevelSelection and the main menu's sequence
        // 0 through AdMob.
        Assert.True(play.Logged("Show House Advertisement (Raven) Called ----------> Scene : LevelSelection"));
        Assert.True(play.Logged("Sequence ID : 0 | Scene : MainMenu") && play.Logged("[stand-in AdMob] showing interstitial"));
        int shown = play.Count("showing interstitial");
        // With RemoveAds set, another round trip must add no interstitial to the count taken just
        // before.
        SaveData.Instance.RemoveAds = true;
        play.Do("tap GDK_LevelSelection.BackButton", "wait 1.5", "tap GDK_MainMenu.PlayLevelsMode", "wait 1.5");
        Assert.Equal(shown, play.Count("showing interstitial"));
    }

    [Fact]
    public void CrossPromoScenesShowTheHouseAdAndTheConditionalOneEveryFifthTime()
    {
        using var play = new Play();
        play.Do("wait 0.5");
        // The first call, passing true, logs one house ad. Each call raises the conditional
        // counter by one, and the first five calls log one conditional show. The sixth logs the
        // second show and leaves the counter at 6.
        AdsManager.ShowAds(2, true, AdTypes.CrossPromo, Scenes.PlayerSelection);
        Assert.Equal(1, play.Count("Show House Advertisement (Raven) Called ----------> Scene : PlayerSelection"));
        for (int i = 1; i <= 4; i++) AdsManager.ShowAds(2, false, AdTypes.CrossPromo, Scenes.PlayerSelection);
        Assert.Equal(1, play.Count("[stand-in RavenAds] showing interstitial"));
        AdsManager.ShowAds(2, false, AdTypes.CrossPromo, Scenes.PlayerSelection);
        Assert.Equal(2, play.Count("[stand-in RavenAds] showing interstitial"));
        Assert.Equal(6, SaveData.Instance.RavenAdsConditionalCounter);
    }

    [Fact]
    public void BannerNativeAndIconAdsShowAndHide()
    {
        using var play = new Play();
        play.Do("wait 0.5", "tap AdsManager.ShowBanner 0");
        Assert.True(play.Logged("[stand-in AdMob] showing smart banner"));
        play.Do("tap AdsManager.HideBanner", "tap AdsManager.ShowNativeAd 0");
        Assert.Equal("Stand-in advertiser for 731010_native", Play.Text("EasyMonetizer/FacebookNativeAd(Clone)/Advertiser"));
        play.Do("tap AdsManager.HideNativeAd");
        // Hiding removes the native ad object, and showing twice in a row leaves one instance with
        // its text filled again.
        Assert.Null(Play.At("EasyMonetizer/FacebookNativeAd(Clone)"));
        play.Do("tap AdsManager.ShowNativeAd 0", "tap AdsManager.ShowNativeAd 0");
        Assert.Single(UnityEngine.Object.FindObjectsOfType<EM_FacebookNativeAd>());
        Assert.Equal("Stand-in advertiser for 731010_native", Play.Text("EasyMonetizer/FacebookNativeAd(Clone)/Advertiser"));
        play.Do("tap AdsManager.ShowRavenNativeAd", "tap AdsManager.ShowIcon");
        Assert.True(play.Logged("[stand-in RavenAds] showing native ad") && play.Logged("[stand-in RavenAds] showing icon ad for BrireLio at TopRight"));
    }

    [Fact]
    public void RewardedVideoAvailabilityFollowsItsSequenceNetworks()
    {
        using var play = new Play();
        int rewards = 0;
        EasyMonetizer.OnRewardedVideoCompleted += () => rewards++;
        // Sequence 0 is available and 3 is not; two shows on sequence 0 use AdMob and Unity Ads in
        // turn, and each fires the completion event once.
        Assert.True(EasyMonetizer.Instance.IsRewardedVideoAvailable(0));
        Assert.False(EasyMonetizer.Instance.IsRewardedVideoAvailable(3));
        EasyMonetizer.Instance.ShowRewardedVideoAd(0);
        EasyMonetizer.Instance.ShowRewardedVideoAd(0);
        Assert.Equal(2, rewards);
        Assert.True(play.Logged("[stand-in AdMob] showing rewarded video") && play.Logged("[stand-in Unity Ads] showing rewarded video"));
    }

    [Fact]
    public void ABannerNotReadyFallsToTheNextNetwork()
    {
        using var play = new Play();
        EMSettings.OverridBannerNetworkSequence(false, 1, (int)BannerAdSequence.AdvertType.UNITYADSBANNER, (int)BannerAdSequence.AdvertType.ADMOBBANNER);
        // Sequence 1 is set to try Unity Ads before AdMob; after Monetization's private Reset,
        // called by reflection, the test expects the Unity Ads banner to be unready and the banner
        // to come from AdMob.
        typeof(UnityEngine.Monetization.Monetization).GetMethod("Reset", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        EasyMonetizer.Instance.ShowBannerAd(1);
        Assert.True(play.Logged("[stand-in AdMob] showing smart banner"));
    }

    [Fact]
    public void ARewardedVideoRewardsOnceAndOnlyWhenWatchedToTheEnd()
    {
        using var play = new Play();
        int rewards = 0;
        EasyMonetizer.OnRewardedVideoCompleted += () => rewards++;
        var admob = Play.Find<EM_AdMob>();
        // With no fill, ShowRewardedVideoAd still returns true and availability stays false, even
        // on the first check after fill is restored; the two Shows together count 2 rewards.
        GoogleMobileAds.Api.RewardBasedVideoAd.Instance.NoFillForTesting = true;
        Assert.True(admob.ShowRewardedVideoAd());
        Assert.False(admob.CheckRewardedVideoAdAvailability());
        Assert.False(admob.CheckRewardedVideoAdAvailability());
        GoogleMobileAds.Api.RewardBasedVideoAd.Instance.NoFillForTesting = false;
        Assert.False(admob.CheckRewardedVideoAdAvailability());
        Assert.True(admob.ShowRewardedVideoAd());
        Assert.Equal(2, rewards);
        var facebook = Play.Find<EM_FacebookAds>();
        var video = (AudienceNetwork.RewardedVideoAd)typeof(EM_FacebookAds).GetField("rewardedVideoAd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(facebook);
        // Closing the Facebook video directly, without a finished watch, adds no reward; the full
        // Show that follows adds the third.
        video.rewardedVideoAdDidClose();
        Assert.Equal(2, rewards);
        Assert.True(facebook.ShowRewardedVideoAd());
        Assert.Equal(3, rewards);
    }

    [Fact]
    public void SceneLevelCompletedAndFailedEventsAreRecorded()
    {
        using var play = new Play();
        // Boot already logged the MainMenu scene event, so only the GamePlay, completed and failed
        // events come from these calls.
        AdsManager.SceneLoadEvent("GamePlay", 2);
        AdsManager.LevelCompletedEvent(2);
        AdsManager.LevelFailedEvent(3);
        Assert.True(play.Logged("Analytics event SceneLoaded MainMenu") && play.Logged("Analytics event SceneLoaded GamePlay level 2"));
        Assert.True(play.Logged("Analytics event LevelCompleted 2") && play.Logged("Analytics event LevelFailed 3"));
    }

    [Fact]
    public void MusicLoopsCrossFadePauseResumeStopAndEffects()
    {
        using var play = new Play();
        var music = Play.At("SFXController/Music").GetComponent<AudioSource>();
        Assert.Equal(("MenusMusic", true, true), (music.clip.name, music.loop, music.isPlaying));
        // The cross-fade keeps the old clip at lowered volume after 0.3 seconds, and has swapped
        // to the new clip at full volume 1.3 seconds in.
        GDK_SFXController.Instance.CrossFadeMusicLoop(SoundType.GamePlayMusic);
        play.Do("wait 0.3");
        Assert.True(music.volume < 1f && music.clip.name == "MenusMusic");
        play.Do("wait 1");
        Assert.Equal(("GamePlayMusic", 1f), (music.clip.name, music.volume));
        GDK_SFXController.Instance.PauseMusicLoop();
        Assert.False(music.isPlaying);
        GDK_SFXController.Instance.ResumMusicLoop();
        Assert.True(music.isPlaying);
        // After Stop, Resume does not restart the music, unlike after Pause.
        GDK_SFXController.Instance.StopMusicLoop();
        GDK_SFXController.Instance.ResumMusicLoop();
        Assert.False(music.isPlaying);
        GDK_SFXController.Instance.PlaySingleSFX(SoundType.LevelComplete);
        Assert.Equal("LevelComplete", Play.At("SFXController/Effects").GetComponent<AudioSource>().lastOneShot.name);
    }
}
