// Stand-in for the AdColony SDK: configuring and requesting succeed at once; a shown interstitial prints itself and opens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdColony
{
    public enum AdOrientationType { AdColonyOrientationAll }

    public enum AdsIAPEngagementType { }

    public class AppOptions
    {
        public bool GdprRequired { get; set; }
        public string GdprConsentString { get; set; }
        public AdOrientationType AdOrientation { get; set; }
    }

    public class AdOptions
    {
        public bool ShowPrePopup { get; set; }
        public bool ShowPostPopup { get; set; }
    }

    public class Zone
    {
    }

    public class InterstitialAd
    {
        public string ZoneId { get; private set; }

        internal InterstitialAd(string zoneId)
        {
            ZoneId = zoneId;
        }
    }

    public static class Ads
    {
        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<InterstitialAd> OnOpened;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<InterstitialAd, string, AdsIAPEngagementType> OnIAPOpportunity;
        public static event Action<string, string> OnCustomMessageReceived;

        // The app starts again: no listeners.
        internal static void Reset()
        {
            OnConfigurationCompleted = null;
            OnRequestInterstitial = null;
            OnOpened = null;
            OnExpiring = null;
            OnIAPOpportunity = null;
            OnCustomMessageReceived = null;
        }

        /// <summary>
        /// appId and appOptions are ignored here, unlike the SDK; each zone id only adds one empty
        /// Zone to the list.
        /// </summary>
        public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
        {
            var zones = new List<Zone>();
            foreach (string zoneId in zoneIds ?? new string[0])
            {
                zones.Add(new Zone());
            }
            OnConfigurationCompleted?.Invoke(zones);
        }

        /// <summary>
        /// adOptions is ignored, so no pre- or post-popup ever shows, unlike the SDK.
        /// </summary>
        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            OnRequestInterstitial?.Invoke(new InterstitialAd(zoneId));
        }

        public static void ShowAd(InterstitialAd ad)
        {
            Debug.Log("[stand-in AdColony] showing interstitial " + ad.ZoneId);
            OnOpened?.Invoke(ad);
        }
    }
}
