// Stand-in for Google Mobile Ads (AdMob): every request loads at once; shows print what they show, an interstitial then closes and a rewarded video is watched to the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("banner");
        public static readonly AdSize SmartBanner = new AdSize("smart banner");

        readonly string name;

        AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum AdPosition { Top, Bottom }

    public class AdRequest
    {
        readonly Dictionary<string, string> extras;

        AdRequest(Dictionary<string, string> extras)
        {
            this.extras = extras;
        }

        // The "npa" extra set to "1" asks for non-personalized ads.
        internal string Ads => extras.TryGetValue("npa", out string npa) && npa == "1" ? " (non-personalized)" : " (personalized)";

        public class Builder
        {
            readonly Dictionary<string, string> extras = new Dictionary<string, string>();

            public Builder AddExtra(string key, string value)
            {
                extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(new Dictionary<string, string>(extras));
            }
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;
        bool loaded;
        string ads;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        /// <summary>
        /// Loading alone shows nothing in this stub, and only Show prints the banner. In AdMob a
        /// banner appears as soon as it loads.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            loaded = true;
            ads = request.Ads;
        }

        public void Show()
        {
            if (loaded)
            {
                Debug.Log("[stand-in AdMob] showing " + size + " " + adUnitId + " at " + position + ads);
            }
        }

        /// <summary>
        /// This stub does nothing here, while AdMob hides the banner.
        /// </summary>
        public void Hide()
        {
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        string ads;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            ads = request.Ads;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Debug.Log("[stand-in AdMob] showing interstitial " + adUnitId + ads);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        string adUnitId;
        bool loaded;
        string ads;

        // No video to fill a request, as when offline; only a test sets it.
        public bool NoFillForTesting;

        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd()
        {
        }

        // The app starts again: nothing loaded, no listeners.
        internal void Reset()
        {
            loaded = NoFillForTesting = false;
            OnAdRewarded = null;
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = !NoFillForTesting;
            ads = request.Ads;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Debug.Log("[stand-in AdMob] showing rewarded video " + adUnitId + ads);
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
