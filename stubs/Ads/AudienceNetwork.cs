// Stand-in for Facebook's Audience Network SDK: every load succeeds at once; shows print what they show, an interstitial then closes and a rewarded video is watched to the end before it closes.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50 }

    public enum AdPosition { TOP, BOTTOM }

    // What the banner, interstitial and rewarded video ads share: a placement that loads at once and prints itself when shown.
    public abstract class PlacementAd
    {
        protected readonly string placementId;
        protected bool loaded;

        protected PlacementAd(string placementId)
        {
            this.placementId = placementId;
        }

        // The SDK sends its callbacks through this object; here they are called directly.
        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            loaded = true;
            // The load callback runs before LoadAd returns, so code reacting to it runs inside the
            // caller's LoadAd. The Audience Network SDK calls it later, after the ad arrives.
            DidLoad();
        }

        protected abstract void DidLoad();

        // Prints the shown ad; false when nothing is loaded.
        protected bool Shown(string kind)
        {
            if (loaded)
            {
                Debug.Log("[stand-in Facebook Audience Network] showing " + kind + " " + placementId);
            }
            return loaded;
        }

        // A full-screen ad: shown, watched, then closed; it must be loaded again.
        protected bool ShownThenClosed(string kind, Action closed)
        {
            if (!Shown(kind))
            {
                return false;
            }
            loaded = false;
            closed?.Invoke();
            return true;
        }

        public void Dispose()
        {
            loaded = false;
        }
    }

    public class AdView : PlacementAd
    {
        readonly AdSize size;

        public Action AdViewDidLoad;
        public Action<string> AdViewDidFailWithError;
        public Action AdViewWillLogImpression;
        public Action AdViewDidClick;

        public AdView(string placementId, AdSize size) : base(placementId)
        {
            this.size = size;
        }

        protected override void DidLoad() => AdViewDidLoad?.Invoke();

        public bool Show(AdPosition position) => Shown("banner (" + size + ") at " + position + ":");
    }

    public class InterstitialAd : PlacementAd
    {
        public Action InterstitialAdDidLoad;
        public Action interstitialAdDidClose;

        public InterstitialAd(string placementId) : base(placementId)
        {
        }

        protected override void DidLoad() => InterstitialAdDidLoad?.Invoke();

        public bool Show() => ShownThenClosed("interstitial", interstitialAdDidClose);
    }

    public class RewardedVideoAd : PlacementAd
    {
        public Action RewardedVideoAdDidLoad;
        public Action<string> RewardedVideoAdDidFailWithError;
        public Action RewardedVideoAdComplete;
        public Action rewardedVideoAdDidClose;

        public RewardedVideoAd(string placementId) : base(placementId)
        {
        }

        protected override void DidLoad() => RewardedVideoAdDidLoad?.Invoke();

        public bool Show() => ShownThenClosed("rewarded video", () => { RewardedVideoAdComplete?.Invoke(); rewardedVideoAdDidClose?.Invoke(); });
    }

    public class NativeAd
    {
        readonly string placementId;

        public Action NativeAdDidLoad;
        public Action NativeAdDidDownloadMedia;
        public Action<string> NativeAdDidFailWithError;
        public Action NativeAdWillLogImpression;
        public Action NativeAdDidClick;

        public string AdvertiserName { get; private set; }
        public string SocialContext { get; private set; }
        public string Body { get; private set; }
        public string SponsoredTranslation { get; private set; }
        public string CallToAction { get; private set; }

        public NativeAd(string placementId)
        {
            this.placementId = placementId;
        }

        public void LoadAd()
        {
            AdvertiserName = "Stand-in advertiser for " + placementId;
            SocialContext = "Stand-in social context for " + placementId;
            Body = "Stand-in ad text for " + placementId;
            SponsoredTranslation = "Sponsored";
            CallToAction = "Open " + placementId;
            NativeAdDidLoad?.Invoke();
        }

        // The game lays out the ad's views and hands them over: the ad is now on screen.
        public void RegisterGameObjectsForInteraction(RectTransform mediaView, RectTransform callToAction, RectTransform iconImage)
        {
            Debug.Log("[stand-in Facebook Audience Network] showing native ad " + placementId + ": " + AdvertiserName);
        }

        public void Dispose()
        {
            AdvertiserName = SocialContext = Body = SponsoredTranslation = CallToAction = null;
        }
    }

    // The "AdChoices" badge of a native ad.
    public class AdChoices : MonoBehaviour
    {
        /// <summary>
        /// This stub does nothing here, while the Audience Network SDK fills the badge from the ad.
        /// </summary>
        public void SetAd(NativeAd nativeAd)
        {
        }
    }
}
