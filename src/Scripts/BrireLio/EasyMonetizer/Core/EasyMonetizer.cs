/*
 * Ad mediation kept as one instance across scenes. Awake loads EMSettings from Resources. Start
 * adds one component per enabled network and starts it with its IDs and the stored consent. Each
 * Show method checks the sequence index, then tries the sequence's primary and secondary networks
 * in order and stops at the first that reports it showed an ad. When a sequence's invert status is
 * on, the order alternates between calls, tracked per ad kind and index. A completed rewarded
 * video is passed on through a static event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BrireLio.EasyMonetizer
{
    /// <summary>
    /// The ad mediation: sets up the networks EMSettings enables and shows ads by EMSettings' network sequences.
    /// </summary>
    public class EasyMonetizer : MonoBehaviour
    {
        public static EasyMonetizer Instance { get; private set; }
        /// <summary>
        /// Raised by RewardedVideoCompleteCallBack for any subscriber.
        /// </summary>
        public static event Action OnRewardedVideoCompleted;

        /// <summary>
        /// PlayerPrefs key for consent. The default of 0 counts as no consent until the user
        /// accepts.
        /// </summary>
        private const string ConsentKey = "EasyMonetizer.Consent";

        EMSettings Settings;
        EM_AdMob AdMob;
        EM_AdColony AdColony;
        EM_FacebookAds FacebookAds;
        EM_UnityAds UnityAds;
        EM_Vungle Vungle;
        EM_RavenAds RavenAds;
        /// <summary>
        /// Per sequence, keyed by kind plus index, whether the next call should go secondary first.
        /// </summary>
        readonly Dictionary<string, bool> SwappedSequences = new Dictionary<string, bool>();

        #region Initialization

        void Awake()
        {
            if (Instance != null) { Destroy(gameObject); return; }
            Instance = this;
            DontDestroyOnLoad(gameObject);
            // Null when the asset is missing; Start checks for that.
            Settings = Resources.Load("BrireLio/EasyMonetizer/EMSettings") as EMSettings;
        }

        void Start()
        {
            // Without settings, or with the plugin off, no network is added. Every network field
            // then stays null and each Show call finds nothing to show.
            if (Settings == null || !Settings.EnablePlugin)
            {
                ShowWarning("EasyMonetizer is not enabled in EMSettings.");
                return;
            }
            // Consent is read here, once, when the networks start. The dialogue stores its answer
            // under the same key.
            bool consent = PlayerPrefs.GetInt(ConsentKey, 0) == 1;
            // The assignment inside the parentheses keeps the added component, which the Show and
            // Hide methods test before use.
            if (Settings.AdMob) (AdMob = gameObject.AddComponent<EM_AdMob>()).InitializeNetwork(EMSettings.FetchAdMobIDs(), consent);
            if (Settings.AdColony) (AdColony = gameObject.AddComponent<EM_AdColony>()).InitializeNetwork(EMSettings.FetchAdColonyIDs(), consent);
            if (Settings.FacebookAds) (FacebookAds = gameObject.AddComponent<EM_FacebookAds>()).InitializeNetwork(EMSettings.FetchFacebookAdsIDs(), consent);
            if (Settings.UnityAds) (UnityAds = gameObject.AddComponent<EM_UnityAds>()).InitializeNetwork(EMSettings.FetchUnityAdsIDs(), consent);
            if (Settings.Vungle) (Vungle = gameObject.AddComponent<EM_Vungle>()).InitializeNetwork(EMSettings.FetchVungleIDs(), consent);
            // Raven is started without IDs or consent.
            if (Settings.RavenAds) (RavenAds = gameObject.AddComponent<EM_RavenAds>()).InitializeRavenAds();
        }

        /// <summary>
        /// Asks the user for consent to personalised ads; the answer is kept for the networks.
        /// </summary>
        public void ShowConsentDialogue()
        {
            string[] buttons = { "Accept", "Decline" };
            NPBinding.UI.ShowAlertDialogWithMultipleButtons("Privacy Consent",
                "We use your data to show you personalised ads. Do you accept?", buttons, button =>
                {
                    // Any button other than Accept stores 0.
                    PlayerPrefs.SetInt(ConsentKey, button == "Accept" ? 1 : 0);
                    ShowMessage("Consent " + (button == "Accept" ? "given." : "refused."));
                });
        }

        #endregion

        #region Sequences

        /// <summary>
        /// The sequence's networks in the order to try them: primary first, unless Alt is set and the last call went primary first.
        /// </summary>
        T[] Order<T>(string kind, int index, bool alt, T primary, T secondary)
        {
            // For example, "Interstitial2" for interstitial sequence 2.
            string key = kind + index;
            // With alt on, the first call finds no entry: it goes primary first and stores true.
            // The next call goes secondary first and stores false, and so on. With alt off,
            // nothing is stored and the order is always primary first.
            bool swap = alt && SwappedSequences.TryGetValue(key, out bool swapped) && swapped;
            if (alt)
                SwappedSequences[key] = !swap;
            return swap ? new[] { secondary, primary } : new[] { primary, secondary };
        }

        bool InSequence(string kind, int index, int length)
        {
            // Out-of-range indexes log a warning and show nothing.
            if (index >= 0 && index < length)
                return true;
            ShowWarning("No " + kind + " sequence at index " + index + ".");
            return false;
        }

        public void ShowInterstitialAd(int index)
        {
            if (!InSequence("interstitial", index, EMSettings.GetInterstitialSequencesLength()))
                return;
            // A network that was not added is null and gets skipped. The first network whose Show
            // returns true ends the method.
            foreach (var network in Order("Interstitial", index, EMSettings.GetInterstitialSequenceInvertStatus(index),
                EMSettings.GetPrimaryInterstitialAdSequence(index), EMSettings.GetSecondaryInterstitialAdSequence(index)))
            {
                switch (network)
                {
                    case InterstitialAdSequence.AdvertType.ADMOBSTATICNTERSTITIAL: if (AdMob && AdMob.ShowInterstitialAd()) return; break;
                    case InterstitialAdSequence.AdvertType.ADCOLONYVIDEOINTERSTITIAL: if (AdColony && AdColony.ShowInterstitialAd()) return; break;
                    case InterstitialAdSequence.AdvertType.FACEBOOKINTERSTITIAL: if (FacebookAds && FacebookAds.ShowInterstitialAd()) return; break;
                    case InterstitialAdSequence.AdvertType.UNITYADSVIDEOINTERSTITIAL: if (UnityAds && UnityAds.ShowInterstitialAd()) return; break;
                    case InterstitialAdSequence.AdvertType.VUNGLEVIDEOINTERSTITIAL: if (Vungle && Vungle.ShowInterstitialAd()) return; break;
                }
            }
            // Reached only when neither network showed an ad.
            ShowMessage("No interstitial ad available in sequence " + index + ".");
        }

        public void ShowBannerAd(int index)
        {
            if (!InSequence("banner", index, EMSettings.GetBannerSequencesLength()))
                return;
            foreach (var network in Order("Banner", index, EMSettings.GetBannerSequenceInvertStatus(index),
                EMSettings.GetPrimaryBannerAdSequence(index), EMSettings.GetSecondaryBannerAdSequence(index)))
            {
                switch (network)
                {
                    case BannerAdSequence.AdvertType.ADMOBBANNER: if (AdMob && AdMob.ShowBannerAd()) return; break;
                    case BannerAdSequence.AdvertType.FACEBOOKBANNER: if (FacebookAds && FacebookAds.ShowBannerAd()) return; break;
                    case BannerAdSequence.AdvertType.UNITYADSBANNER: if (UnityAds && UnityAds.ShowBannerAd()) return; break;
                }
            }
        }

        public void HideBannerAd()
        {
            // Hides the banner on every banner network that was added.
            if (AdMob) AdMob.HideBannerAd();
            if (FacebookAds) FacebookAds.HideBannerAd();
            if (UnityAds) UnityAds.HideBannerAd();
        }

        public void ShowNativeAd(int index)
        {
            if (!InSequence("native", index, EMSettings.GetNativeAdSequencesLength()))
                return;
            foreach (var network in Order("Native", index, EMSettings.GetNativeAdSequenceInvertStatus(index),
                EMSettings.GetPrimaryNativeAdSequence(index), EMSettings.GetSecondaryNativeAdequence(index)))
            {
                // Only the Facebook native ad type is handled.
                if (network == NativeAdSequence.AdvertType.FACEBOOKNATIVEAD && FacebookAds && FacebookAds.ShowNativeAd())
                    return;
            }
        }

        public void HideNativeAd()
        {
            // Hides only when a native ad object exists in the scene.
            if (FacebookAds && FindObjectOfType<EM_FacebookNativeAd>())
                FacebookAds.HideNativeAd();
        }

        public void ShowRewardedVideoAd(int index)
        {
            if (!InSequence("rewarded video", index, EMSettings.GetRewardedVideoSequencesLength()))
                return;
            foreach (var network in Order("Rewarded", index, EMSettings.GetRewardedVideoSequenceInvertStatus(index),
                EMSettings.GetPrimaryRewardedVideoAdSequence(index), EMSettings.GetSecondaryRewardedVideoAdSequence(index)))
            {
                switch (network)
                {
                    case RewardedAdSequence.AdvertType.ADMOBREWARDEDVIDEO: if (AdMob && AdMob.ShowRewardedVideoAd()) return; break;
                    case RewardedAdSequence.AdvertType.FACEBOOKREWARDEDVIDEO: if (FacebookAds && FacebookAds.ShowRewardedVideoAd()) return; break;
                    case RewardedAdSequence.AdvertType.UNTIYADSREWARDEDVIDEO: if (UnityAds && UnityAds.ShowRewardedVideoAd()) return; break;
                    case RewardedAdSequence.AdvertType.VUNGLEREWARDEDVIDEO: if (Vungle && Vungle.ShowRewardedVideoAd()) return; break;
                }
            }
            ShowMessage("No rewarded video available in sequence " + index + ".");
        }

        public bool IsRewardedVideoAvailable(int index)
        {
            // Unlike the Show methods, this logs nothing and leaves the alternation state alone.
            // It checks both networks in fixed order.
            if (index < 0 || index >= EMSettings.GetRewardedVideoSequencesLength())
                return false;
            foreach (var network in new[] { EMSettings.GetPrimaryRewardedVideoAdSequence(index), EMSettings.GetSecondaryRewardedVideoAdSequence(index) })
            {
                switch (network)
                {
                    case RewardedAdSequence.AdvertType.ADMOBREWARDEDVIDEO: if (AdMob && AdMob.CheckRewardedVideoAdAvailability()) return true; break;
                    case RewardedAdSequence.AdvertType.FACEBOOKREWARDEDVIDEO: if (FacebookAds && FacebookAds.CheckRewardedVideoAdAvailability()) return true; break;
                    case RewardedAdSequence.AdvertType.UNTIYADSREWARDEDVIDEO: if (UnityAds && UnityAds.CheckRewardedVideoAdAvailability()) return true; break;
                    case RewardedAdSequence.AdvertType.VUNGLEREWARDEDVIDEO: if (Vungle && Vungle.CheckRewardedVideoAdAvailability()) return true; break;
                }
            }
            return false;
        }

        /// <summary>
        /// Networks call this with their name. The null check covers the case where nothing is
        /// subscribed.
        /// </summary>
        public void RewardedVideoCompleteCallBack(string network)
        {
            ShowMessage("Rewarded video completed on " + network + ".");
            if (OnRewardedVideoCompleted != null)
                OnRewardedVideoCompleted();
        }

        #endregion

        #region HouseAds

        /// <summary>
        /// The project has no Heyzap network, so no Heyzap ad is shown.
        /// </summary>
        public bool ShowHeyzapInterstitialAd() { return false; }

        /// <summary>
        /// False whenever Raven was not added.
        /// </summary>
        public bool ShowRavenInterstitialAd() { return RavenAds && RavenAds.ShowRavenInterstitial(); }
        public void ShowRavenIconAd() { if (RavenAds) RavenAds.ShowRavenIcon(); }
        public void HideRavenIconAd() { if (RavenAds) RavenAds.DestroyIcon(); }
        public void ShowRavenNativeAd() { if (RavenAds) RavenAds.ShowRavenNativeAd(); }
        public void HideRavenNativeAd() { if (RavenAds) RavenAds.HideRavenNativeAd(); }

        #endregion

        #region Analytics

        void RecordEvent(string eventName)
        {
            // Events are only logged, and only when UnityAnalytics is set.
            if (Settings && Settings.UnityAnalytics)
                Debug.Log("EasyMonetizer: Analytics event " + eventName);
        }

        public void SceneLoadedEvent(string sceneName) { RecordEvent("SceneLoaded " + sceneName); }
        public void SceneLoadedEvent(string sceneName, int levelIndex) { RecordEvent("SceneLoaded " + sceneName + " level " + levelIndex); }
        public void LevelCompletedEvent(int levelIndex) { RecordEvent("LevelCompleted " + levelIndex); }
        public void LevelFailedEvent(int levelIndex) { RecordEvent("LevelFailed " + levelIndex); }

        #endregion

        #region Logs

        public static void ShowMessage(string message)
        {
            // Messages depend on the show-logs setting. Warnings below are always logged.
            if (EMSettings.IsShowLogsEnabled())
                Debug.Log("EasyMonetizer: " + message);
        }

        public static void ShowWarning(string message)
        {
            Debug.LogWarning("EasyMonetizer: " + message);
        }

        #endregion
    }
}
