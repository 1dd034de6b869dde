/*
 * Drives Facebook Audience Network banner, interstitial, rewarded video and native ads for
 * EasyMonetizer. Each format keeps its ad object plus a loaded flag: a Request method disposes the
 * old object, builds a new one, wires delegates and loads, and the load delegates set the flag
 * that the Check methods read. Check and Show start a new request when the flag is false and
 * return false rather than wait. Closing an interstitial or rewarded video starts the next load,
 * and a completed rewarded video reports "FacebookAds" to the EasyMonetizer component. Native ads
 * are built from a prefab loaded from Resources and filled in once the ad loads.
 */
using UnityEngine;
using AudienceNetwork;

namespace BrireLio.EasyMonetizer
{
    public class EM_FacebookAds : MonoBehaviour
    {
        /// <summary>
        /// Set by InitializeNetwork and read by every Request method and by LoadNativeAd.
        /// </summary>
        private FacebookIDs AdIDs;

        private AdView bannerAd;
        private AdPosition bannerPosition;
        private AdSize bannerSize;
        /// <summary>
        /// Loaded flags are set true only by the DidLoad delegates and are reset by each request;
        /// the interstitial flag is also cleared when it is shown.
        /// </summary>
        private bool isBannerLoaded = false;

        private InterstitialAd interstitialAd;
        private bool isInterstitialLoaded = false;

        private RewardedVideoAd rewardedVideoAd;
        private bool isRewardedVideoLoaded = false;

        /// <summary>
        /// Loaded once during initialization; each native load instantiates a fresh copy.
        /// </summary>
        private GameObject nativeAdPrefab;
        private NativeAd nativeAd;
        private EM_FacebookNativeAd nativeAdLogic;

        #region Initialization

        public void InitializeNetwork(FacebookIDs IDs, bool consent)
        {
            EasyMonetizer.ShowMessage("Setting up FacebookAds !");

            // Test mode replaces all four IDs with the same literal placement string.
            if (EMSettings.IsTestModeEnabled())
                AdIDs = new FacebookIDs("YOUR_PLACEMENT_ID", "YOUR_PLACEMENT_ID", "YOUR_PLACEMENT_ID", "YOUR_PLACEMENT_ID");
            else
                AdIDs = IDs;

            nativeAdPrefab = Resources.Load("BrireLio/EasyMonetizer/Facebook/FacebookNativeAd") as GameObject;

            // Must precede RequestBannerAd, since the AdView is constructed with bannerSize.
            SetBannerSizeAndPosition();
            RequestBannerAd();
            RequestInterstitialAd();
            RequestRewardedVideoAd();
        }

        /// <summary>
        /// The copy is parented under this object so it lives in this object's hierarchy.
        /// </summary>
        void InitNativeAds()
        {
            nativeAdLogic = Instantiate(nativeAdPrefab.transform).GetComponent<EM_FacebookNativeAd>();
            nativeAdLogic.transform.SetParent(this.transform);
        }

        #endregion

        #region Check&Show

        /// <summary>
        /// Reads only the flag set by AdViewDidLoad; a false result requests a new banner, which
        /// disposes any banner still loading.
        /// </summary>
        public bool CheckBannerAdAvailability()
        {
            if (!isBannerLoaded)
            {
                RequestBannerAd();
                return false;
            }
            return true;
        }

        public bool ShowBannerAd()
        {
            if (CheckBannerAdAvailability())
            {
                EasyMonetizer.ShowMessage("Facebook Banner Shown.");
                // Position is supplied at show time because the AdView is built with size only.
                bannerAd.Show(bannerPosition);
                return true;
            }
            else
            {
                RequestBannerAd();
                return false;
            }
        }
        /// <summary>
        /// Hide is never called on the view; clearing the flag and requesting anew lets
        /// RequestBannerAd dispose the banner on screen.
        /// </summary>
        public void HideBannerAd()
        {
            if (bannerAd != null)
            {
                EasyMonetizer.ShowMessage("Facebook Banner Destroyed.");
                isBannerLoaded = false;
                RequestBannerAd();
            }
        }

        public bool CheckInterstitialAdAvailability()
        {
            if (isInterstitialLoaded)
                return true;
            else
            {
                RequestInterstitialAd();
                return false;
            }
        }

        public bool ShowInterstitialAd()
        {
            if (CheckInterstitialAdAvailability())
            {
                // Cleared before Show so the same instance is not shown twice; the close delegate
                // then requests the next one.
                isInterstitialLoaded = false;

                interstitialAd.Show();
                EasyMonetizer.ShowMessage("Displaying Facebook Interstitial.");
                return true;
            }
            else
            {
                RequestInterstitialAd();
                return false;
            }
        }

        public bool CheckRewardedVideoAdAvailability()
        {
            if (isRewardedVideoLoaded)
                return true;
            else
            {
                RequestRewardedVideoAd();
                return false;
            }
        }

        public bool ShowRewardedVideoAd()
        {
            if (CheckRewardedVideoAdAvailability())
            {
                // The rewarded flag stays true here and is only reset once rewardedVideoAdDidClose
                // triggers a new request.
                rewardedVideoAd.Show();
                EasyMonetizer.ShowMessage("Displaying Facebook Rewarded Video.");
                return true;
            }
            else
            {
                RequestRewardedVideoAd();
                return false;
            }
        }

        #endregion

        #region Request

        void RequestBannerAd()
        {
            EasyMonetizer.ShowMessage("Requesting Facebook Banner.");
            // Reset first so checks answer false until the new AdViewDidLoad fires.
            isBannerLoaded = false;

            if (bannerAd != null)
                bannerAd.Dispose();
            bannerAd = new AdView(AdIDs.BannerID, bannerSize);

            bannerAd.Register(this.gameObject);

            // Delegates are assigned before LoadAd so the load result reaches them.
            SetupBannerDelegates();

            bannerAd.LoadAd();
        }

        void RequestInterstitialAd()
        {
            isInterstitialLoaded = false;
            EasyMonetizer.ShowMessage("Requesting Facebook Interstitial.");
            if (interstitialAd != null)
                interstitialAd.Dispose();
            interstitialAd = new InterstitialAd(AdIDs.InterstitalID);

            interstitialAd.Register(this.gameObject);

            SetupInterstitialDelegates();

            interstitialAd.LoadAd();
        }

        void RequestRewardedVideoAd()
        {
            isRewardedVideoLoaded = false;
            EasyMonetizer.ShowMessage("Requesting Facebook Rewarded Video.");
            if (rewardedVideoAd != null)
                rewardedVideoAd.Dispose();
            rewardedVideoAd = new RewardedVideoAd(AdIDs.RewardedVideoID);

            rewardedVideoAd.Register(this.gameObject);

            SetupRewardedVideoDelegates();

            rewardedVideoAd.LoadAd();
        }

        #endregion

        #region Utility

        void SetupBannerDelegates()
        {
            bannerAd.AdViewDidLoad = (delegate ()
            {
                isBannerLoaded = true;
                EasyMonetizer.ShowMessage("Loaded Facebook Banner.");
            });
            bannerAd.AdViewDidFailWithError = (delegate (string error)
            {
                isBannerLoaded = false;
                EasyMonetizer.ShowMessage("Facebook Banner failed to load :" + error);

            });
            bannerAd.AdViewWillLogImpression = (delegate ()
            {
                EasyMonetizer.ShowMessage("Facebook Banner impression logged.");
            });
            bannerAd.AdViewDidClick = (delegate ()
            {
                EasyMonetizer.ShowMessage("Facebook Banner clicked.");
            });
        }

        void SetupInterstitialDelegates()
        {
            interstitialAd.InterstitialAdDidLoad = (delegate ()
            {
                EasyMonetizer.ShowMessage("Facebook Interstitial ad loaded.");
                isInterstitialLoaded = true;
            });
            interstitialAd.interstitialAdDidClose = (delegate ()
            {
                EasyMonetizer.ShowMessage("Facebook Interstitial ad did close.");
                // Closing requests a replacement, which disposes this instance and resets the
                // flag.
                if (interstitialAd != null)
                {
                    RequestInterstitialAd();
                }
            });
        }

        void SetupRewardedVideoDelegates()
        {
            rewardedVideoAd.RewardedVideoAdDidLoad = (delegate ()
            {
                isRewardedVideoLoaded = true;
                EasyMonetizer.ShowMessage("Facebook Rewarded Video Loaded.");
            });
            rewardedVideoAd.RewardedVideoAdDidFailWithError = (delegate (string error)
            {
                isRewardedVideoLoaded = false;
                EasyMonetizer.ShowMessage("Facebook Rewarded Video failed to load.");
            });
            rewardedVideoAd.RewardedVideoAdComplete = (delegate ()
            {
                EasyMonetizer.ShowMessage("Facebook Rewarded Video Completed.");
                // Reward is reported on completion, before the close delegate loads the next
                // video.
                this.gameObject.GetComponent<EasyMonetizer>().RewardedVideoCompleteCallBack("FacebookAds");
            });
            rewardedVideoAd.rewardedVideoAdDidClose = (delegate ()
            {
                EasyMonetizer.ShowMessage("Facebook Rewarded Video Closed.");
                if (rewardedVideoAd != null)
                {
                    RequestRewardedVideoAd();
                }
            });
        }
        #endregion

        #region Native

        /// <summary>
        /// Returns true whatever happens to the load, because loading is asynchronous and the UI is
        /// only filled once NativeAdDidLoad fires.
        /// </summary>
        public bool ShowNativeAd()
        {
            LoadNativeAd();
            EasyMonetizer.ShowMessage("Facebook NativeAd Shown.");
            return true;
        }

        /// <summary>
        /// Destroys the UI copy and disposes the ad; LoadNativeAd repeats both steps before the
        /// next native ad.
        /// </summary>
        public void HideNativeAd()
        {
            Destroy(nativeAdLogic.gameObject);

            if (nativeAd != null)
            {
                nativeAd.Dispose();
            }
        }

        /// <summary>
        /// Order matters: the new UI copy must exist before LoadAd, because NativeAdDidLoad reads
        /// nativeAdLogic.
        /// </summary>
        public void LoadNativeAd()
        {
            if (nativeAd != null)
            {
                nativeAd.Dispose();
            }
            // Unity's null check also reads false for an already destroyed object, so a UI copy
            // removed by HideNativeAd is not destroyed twice.
            if (nativeAdLogic != null)
                Destroy(nativeAdLogic.gameObject);

            InitNativeAds();

            nativeAd = new NativeAd(AdIDs.NativeAdID);
            SetupNativeAdDelegates();
            nativeAd.LoadAd();
            EasyMonetizer.ShowMessage("Requesting Facebook Native ad.");
        }

        void SetupNativeAdDelegates()
        {
            nativeAd.NativeAdDidLoad = (delegate ()
            {
                // Media view, call-to-action button and icon are registered as the clickable
                // areas, which is only possible once the ad has loaded.
                nativeAd.RegisterGameObjectsForInteraction(nativeAdLogic.NativeUI.mediaView.transform as RectTransform, nativeAdLogic.NativeUI.callToActionButton.transform as RectTransform, nativeAdLogic.NativeUI.iconImage.transform as RectTransform);
                SetupAd();
                EasyMonetizer.ShowMessage("Facebook Native ad loaded.");
            });
            nativeAd.NativeAdDidDownloadMedia = (delegate ()
            {
                EasyMonetizer.ShowMessage("Facebook Native ad media downloaded.");
            });
            nativeAd.NativeAdDidFailWithError = (delegate (string error)
            {
                EasyMonetizer.ShowMessage("Facebook Native ad failed to load with error: " + error);
            });
            nativeAd.NativeAdWillLogImpression = (delegate ()
            {
                EasyMonetizer.ShowMessage("Facebook Native ad logged impression.");
            });
            nativeAd.NativeAdDidClick = (delegate ()
            {
                EasyMonetizer.ShowMessage("Facebook Native ad clicked.");
            });
        }

        /// <summary>
        /// Copies the ad texts into the UI, then makes its canvas group visible, interactive and
        /// raycast-blocking only after they are filled.
        /// </summary>
        void SetupAd()
        {
            nativeAdLogic.adChoices.SetAd(nativeAd);

            nativeAdLogic.NativeUI.advertiserName.text = nativeAd.AdvertiserName;
            nativeAdLogic.NativeUI.socialContext.text = nativeAd.SocialContext;
            nativeAdLogic.NativeUI.body.text = nativeAd.Body;
            nativeAdLogic.NativeUI.sponsored.text = nativeAd.SponsoredTranslation;

            nativeAdLogic.NativeUI.callToActionButton.GetComponentInChildren<UnityEngine.UI.Text>().text = nativeAd.CallToAction;

            nativeAdLogic.NativeCanvas.interactable = true;
            nativeAdLogic.NativeCanvas.alpha = 1f;
            nativeAdLogic.NativeCanvas.blocksRaycasts = true;
        }

        #endregion

        #region Banner&Interstitial
        private void SetBannerSizeAndPosition()
        {
            switch (EMSettings.FetchBannerPosition())
            {
                case BannerPositions.TOP:
                    bannerPosition = AdPosition.TOP;
                    break;
                case BannerPositions.BOTTOM:
                    bannerPosition = AdPosition.BOTTOM;
                    break;
            }
            // SMART and STANDARD both map to BANNER_HEIGHT_50, so the size setting does not change
            // the banner here.
            switch (EMSettings.FetchBannerSize())
            {
                case BannerSizes.SMART:
                    bannerSize = AdSize.BANNER_HEIGHT_50;
                    break;
                case BannerSizes.STANDARD:
                    bannerSize = AdSize.BANNER_HEIGHT_50;
                    break;
            }

        }
        #endregion
    }
}
