// Stand-in for Facebook's Audience Network SDK: every load succeeds at once; shows print what they show, an interstitial then closes and a rewarded video is watched to the end before it closes.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50 }

    public enum AdPosition { TOP, BOTTOM }

    public class AdView
    {
        readonly string placementId;
        readonly AdSize size;
        bool loaded;

        public Action AdViewDidLoad;
        public Action<string> AdViewDidFailWithError;
        public Action AdViewWillLogImpression;
        public Action AdViewDidClick;

        public AdView(string placementId, AdSize size)
        {
            this.placementId = placementId;
            this.size = size;
        }

        // The SDK sends its callbacks through this object; here they are called directly.
        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            loaded = true;
            AdViewDidLoad?.Invoke();
        }

        public bool Show(AdPosition position)
        {
            if (!loaded)
            {
                return false;
            }
            Debug.Log("[stand-in Facebook Audience Network] showing banner " + placementId + " (" + size + ") at " + position);
            return true;
        }

        public void Dispose()
        {
            loaded = false;
        }
    }

    public class InterstitialAd
    {
        readonly string placementId;
        bool loaded;

        public Action InterstitialAdDidLoad;
        public Action interstitialAdDidClose;

        public InterstitialAd(string placementId)
        {
            this.placementId = placementId;
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            loaded = true;
            InterstitialAdDidLoad?.Invoke();
        }

        public bool Show()
        {
            if (!loaded)
            {
                return false;
            }
            loaded = false;
            Debug.Log("[stand-in Facebook Audience Network] showing interstitial " + placementId);
            interstitialAdDidClose?.Invoke();
            return true;
        }

        public void Dispose()
        {
            loaded = false;
        }
    }

    public class RewardedVideoAd
    {
        readonly string placementId;
        bool loaded;

        public Action RewardedVideoAdDidLoad;
        public Action<string> RewardedVideoAdDidFailWithError;
        public Action rewardedVideoAdDidClose;

        public RewardedVideoAd(string placementId)
        {
            this.placementId = placementId;
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            loaded = true;
            RewardedVideoAdDidLoad?.Invoke();
        }

        public bool Show()
        {
            if (!loaded)
            {
                return false;
            }
            loaded = false;
            Debug.Log("[stand-in Facebook Audience Network] showing rewarded video " + placementId);
            rewardedVideoAdDidClose?.Invoke();
            return true;
        }

        public void Dispose()
        {
            loaded = false;
        }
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
        public void SetAd(NativeAd nativeAd)
        {
        }
    }
}
