/*
 * Holds advertising network identifiers as plain serializable data with no behaviour of its own.
 * AdIds keeps the keys for one entry as a flat set of strings, tagged by identifier and platform.
 * Each per-network class below keeps only the subset for one network and is filled through its
 * constructor. Those classes mark their fields ReadOnly for Odin Inspector, so the inspector shows
 * the values but does not allow editing them there. Nothing here validates, trims or checks the
 * strings, so empty or null values pass through unchanged.
 */
using Sirenix.OdinInspector;
using System;
using UnityEngine;

namespace BrireLio.EasyMonetizer
{
    /// <summary>
    /// This class stores the data of the SDK's IDs.
    /// </summary>
    [Serializable]
    public class AdIds
    {
        /// <summary>
        /// Both tag fields are free strings; nothing in this type restricts them to known values or
        /// links them to the ID fields below.
        /// </summary>
        public string identifier;
        public string platform;

        /// <summary>
        /// Unity serializes public fields of a Serializable class by field name, so renaming any of
        /// these fields loses its stored value in existing assets.
        /// </summary>
        public string admobAppId;
        public string admobBanner;
        public string admobInterstitial;
        public string admobRewardedVideo;
        public string admobNativeExpress;

        public string adColonyAppId;
        /// <summary>
        /// AdColony gets only an app ID and one zone, with no banner or rewarded entries.
        /// </summary>
        public string adColonyInterstitalZoneIDZoneId;

        public string applovinSDKKey;

        public string facebookBanner;
        public string facebookInterstitial;
        public string facebookRewardedVideo;
        public string facebookNativeAd;

        public string heyzappublisherID;

        public string leadboltAPIKey;

        public string unityAdsAppId;

        public string vungleAppId;
        public string vungleInterstitialPlacementID;
        public string vungleRewardedVideoPlacementID;

    }

    /// <summary>
    /// Used to save AdMob IDs in AdIDs.cs
    /// </summary>
    [Serializable]
    public class AdMobIDs
    {
        /// <summary>
        /// LabelWidth(165) fixes the inspector label column at 165 pixels so the field names line
        /// up across these classes, and ReadOnly shows the value without letting it be edited.
        /// </summary>
        [LabelWidth(165)]
        [ReadOnly]
        public string AppID;
        [LabelWidth(165)]
        [ReadOnly]
        public string BannerAdUnit;
        [LabelWidth(165)]
        [ReadOnly]
        public string InterstitalAdUnit;
        [LabelWidth(165)]
        [ReadOnly]
        public string RewardedVideoAdUnit;
        [LabelWidth(165)]
        [ReadOnly]
        public string NativeAdvancedAdUnit;

        /// <summary>
        /// Assigns the arguments in order with no checks; all five are strings, so swapping two at
        /// a call site still compiles and silently stores IDs under the wrong ad type.
        /// </summary>
        public AdMobIDs(string appID, string bannerAdUnit, string interstitalAdUnit, string rewardedVideoAdUnit, string nativeAdvancedAdUnit)
        {
            AppID = appID;
            BannerAdUnit = bannerAdUnit;
            InterstitalAdUnit = interstitalAdUnit;
            RewardedVideoAdUnit = rewardedVideoAdUnit;
            NativeAdvancedAdUnit = nativeAdvancedAdUnit;
        }

    }

    /// <summary>
    /// Used to save Ad Colony IDs in AdIDs.cs
    /// </summary>
    [Serializable]
    public class AdColonyIDs
    {
        [LabelWidth(165)]
        [ReadOnly]
        public string AppID;
        [LabelWidth(165)]
        [ReadOnly]
        public string InterstitalZoneID;

        /// <summary>
        /// The same positional rule applies: the first argument becomes the app ID and the second
        /// the interstitial zone.
        /// </summary>
        public AdColonyIDs(string appid, string interstitialid)
        {
            this.AppID = appid;
            this.InterstitalZoneID = interstitialid;
        }
    }

    /// <summary>
    /// Used to save AppLovin / IronSource IDs in AdIDs.cs
    /// </summary>
    [Serializable]
    public class AppLovinIDs
    {
        [LabelWidth(165)]
        [ReadOnly]
        public string SDKKey;

        /// <summary>
        /// The single-key networks here and below (AppLovin, Heyzap, Leadbolt, Unity Ads) each wrap
        /// exactly one string.
        /// </summary>
        public AppLovinIDs(string sdkKey)
        {
            this.SDKKey = sdkKey;
        }
    }

    /// <summary>
    /// Used to save Facebook Audience IDs in AdIDs.cs
    /// </summary>
    [Serializable]
    public class FacebookIDs
    {
        [LabelWidth(165)]
        [ReadOnly]
        public string BannerID;

        [LabelWidth(165)]
        [ReadOnly]
        public string InterstitalID;

        [LabelWidth(165)]
        [ReadOnly]
        public string RewardedVideoID;

        [LabelWidth(165)]
        [ReadOnly]
        public string NativeAdID;

        /// <summary>
        /// Unlike AdMobIDs there is no app ID, and the four arguments map one to one onto the
        /// banner, interstitial, rewarded and native fields.
        /// </summary>
        public FacebookIDs(string bannerAdUnit, string interstitalAdUnit, string rewardedVideoAdUnit, string nativeAdvancedAdUnit)
        {
            BannerID = bannerAdUnit;
            InterstitalID = interstitalAdUnit;
            RewardedVideoID = rewardedVideoAdUnit;
            NativeAdID = nativeAdvancedAdUnit;
        }

    }

    /// <summary>
    /// Used to save Heyzap IDs in AdIDs.cs
    /// </summary>
    [Serializable]
    public class HeyzapIDs
    {
        [LabelWidth(165)]
        [ReadOnly]
        public string PublisherID;

        public HeyzapIDs(string pubId)
        {
            PublisherID = pubId;
        }
    }

    /// <summary>
    /// Used to save Leadbolt IDs in AdIDs.cs
    /// </summary>
    [Serializable]
    public class LeadboltIDs
    {
        [LabelWidth(165)]
        [ReadOnly]
        public string APIKey;

        public LeadboltIDs(string apiKey)
        {
            APIKey = apiKey;
        }
    }

    /// <summary>
    /// Used to save Unity Ads IDs in AdIDs.cs
    /// </summary>
    [Serializable]
    public class UnityAdsIDs
    {
        [LabelWidth(165)]
        [ReadOnly]
        public string AppID;

        public UnityAdsIDs(string appID)
        {
            AppID = appID;
        }
    }

    /// <summary>
    /// Used to save Vungle IDs in AdIDs.cs
    /// </summary>
    [Serializable]
    public class VungleIDs
    {
        [LabelWidth(165)]
        [ReadOnly]
        public string AppID;

        [LabelWidth(165)]
        [ReadOnly]
        public string InterstitialPlacementID;

        [LabelWidth(165)]
        [ReadOnly]
        public string RewardedVideoPlacementID;

        /// <summary>
        /// Vungle takes an app ID plus separate placements for interstitial and rewarded video,
        /// assigned by position.
        /// </summary>
        public VungleIDs(string appID, string interstitialPlacementID, string rewardedVideoPlacementID)
        {
            AppID = appID;
            InterstitialPlacementID = interstitialPlacementID;
            RewardedVideoPlacementID = rewardedVideoPlacementID;
        }
    }
}
