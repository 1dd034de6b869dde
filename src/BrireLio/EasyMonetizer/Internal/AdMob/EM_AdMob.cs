/*
 * Wraps the Google Mobile Ads SDK behind the check and show calls that EasyMonetizer uses for
 * banner, interstitial and rewarded video ads. InitializeNetwork must run first: it stores the
 * unit IDs and the npa flag that every Request method reads, fixes banner size and position, then
 * starts loading each format. Check and Show methods never wait for a load; when nothing is ready
 * they start a new request and return false so the caller can try again later. The event handlers
 * reload after an interstitial closes or a reward is granted, and rewards are reported to the
 * EasyMonetizer component on the same GameObject.
 */
using UnityEngine;
using GoogleMobileAds.Api;


namespace BrireLio.EasyMonetizer
{
    public class EM_AdMob : MonoBehaviour
    {
        /// <summary>
        /// Set once by InitializeNetwork and read by every Request method, so no request is valid
        /// before initialization.
        /// </summary>
        AdMobIDs AdIDs;

        /// <summary>
        /// BannerSize and BannerPosition are filled by SetBannerSizeAndPosition; a settings value
        /// matching neither switch case leaves the field at its default.
        /// </summary>
        AdSize BannerSize;
        AdPosition BannerPosition;
        BannerView bannerAd;
        InterstitialAd interstitialAd;
        /// <summary>
        /// Holds RewardBasedVideoAd.Instance, a shared singleton, so each rewarded request reuses
        /// the same object rather than creating a new one.
        /// </summary>
        RewardBasedVideoAd rewardVideoAd;

        bool testMode;

        /// <summary>
        /// Kept as an int so ToString yields "0" or "1" for the "npa" extra on each request.
        /// </summary>
        int NonPersonalizedAds;

        #region Initialization

        public void InitializeNetwork(AdMobIDs IDs, bool consent)
        {

            EasyMonetizer.ShowMessage("Setting up AdMob !");

            testMode = EMSettings.IsTestModeEnabled();

            // The requests' "npa" extra: 1 asks for non-personalized ads when consent is refused.
            if (consent)
            {
                NonPersonalizedAds = 0;
            }
            else
            {
                NonPersonalizedAds = 1;
            }

            // In test mode the supplied IDs are ignored and a fixed literal set, with an empty
            // first argument, is used instead.
            if (testMode)
                AdIDs = new AdMobIDs(string.Empty, "ca-app-pub-3940256099942544/6300978111", "ca-app-pub-3940256099942544/1033173712", "ca-app-pub-3940256099942544/5224354917", "ca-app-pub-3940256099942544/2247696110");
            else
                AdIDs = IDs;


            MobileAds.Initialize(AdIDs.AppID);
            // Size and position must be set before RequestBannerAd, because the BannerView
            // constructor reads both fields.
            SetBannerSizeAndPosition();
            RequestBannerAd();
            RequestInterstitialAd();
            // The rewarded ad is only requested when a unit is configured; this compares against
            // the empty string only, so a null unit ID still passes.
            if (AdIDs.RewardedVideoAdUnit != string.Empty)
            {
                RequestRewardedVideoAd();
            }

        }

        #endregion

        #region Check&Show
        /// <summary>
        /// True only means a BannerView object exists, not that it finished loading; after
        /// InitializeNetwork one always exists.
        /// </summary>
        public bool CheckBannerAdAvailability()
        {
            if (bannerAd == null)
            {
                RequestBannerAd();
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// When nothing is loaded, each false result starts a request that destroys and replaces
        /// the pending interstitial.
        /// </summary>
        public bool CheckInterstitialAdAvailability()
        {
            if (interstitialAd.IsLoaded())
            {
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
            if (rewardVideoAd.IsLoaded())
            {
                return true;
            }
            else
            {
                RequestRewardedVideoAd();

                return false;
            }
        }

        public bool ShowBannerAd()
        {
            if (bannerAd == null)
            {
                RequestBannerAd();
                return false;
            }
            else
            {
                bannerAd.Show();
                return true;
            }
        }

        /// <summary>
        /// The view is destroyed rather than hidden, then a new hidden banner is built at once so
        /// ShowBannerAd has an object to show next time.
        /// </summary>
        public void HideBannerAd()
        {
            if (bannerAd != null)
            {
                bannerAd.Destroy();
                RequestBannerAd();
            }
        }

        public bool ShowInterstitialAd()
        {
            if (interstitialAd.IsLoaded())
            {
                interstitialAd.Show();
                return true;
            }
            else
            {
                RequestInterstitialAd();

                return false;
            }
        }

        public bool ShowRewardedVideoAd()
        {
            if (rewardVideoAd.IsLoaded())
            {
                rewardVideoAd.Show();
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

            EasyMonetizer.ShowMessage("AdMob: Requesting Banner Ad.");
            // A new view is built on each call from the size and position fields.
            bannerAd = new BannerView(AdIDs.BannerAdUnit, BannerSize, BannerPosition);

            AdRequest request = new AdRequest.Builder().AddExtra("npa", NonPersonalizedAds.ToString()).Build();

            // Load the banner with the request.
            bannerAd.LoadAd(request);
            // Hidden straight after LoadAd so the banner only appears through ShowBannerAd.
            bannerAd.Hide();

        }

        void RequestInterstitialAd()
        {
            EasyMonetizer.ShowMessage("AdMob: Requesting Interstitial Ad.");
            if (interstitialAd != null)
            {
                // Unsubscribed before Destroy so the old instance's close event no longer triggers
                // a request.
                interstitialAd.OnAdClosed -= HandleInterstitialClosed;
                interstitialAd.Destroy();
            }
            interstitialAd = new InterstitialAd(AdIDs.InterstitalAdUnit);

            AdRequest request = new AdRequest.Builder().AddExtra("npa", NonPersonalizedAds.ToString()).Build();

            // Load the interstitial with the request.
            interstitialAd.LoadAd(request);

            // The close handler is attached to the new instance so closing it loads the next one.
            interstitialAd.OnAdClosed += HandleInterstitialClosed;
        }

        void RequestRewardedVideoAd()
        {
            EasyMonetizer.ShowMessage("AdMob: Requesting Rewarded Video Ad.");
            rewardVideoAd = RewardBasedVideoAd.Instance;

            AdRequest request = new AdRequest.Builder().AddExtra("npa", NonPersonalizedAds.ToString()).Build();

            rewardVideoAd.LoadAd(request, AdIDs.RewardedVideoAdUnit);

            // Removing before adding keeps exactly one subscription on the shared instance, since
            // this method runs again after every reward.
            rewardVideoAd.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            rewardVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
        }

        #endregion

        #region Utility

        void SetBannerSizeAndPosition()
        {
            switch (EMSettings.FetchBannerPosition())
            {
                case BannerPositions.TOP:
                    BannerPosition = AdPosition.Top;
                    break;
                case BannerPositions.BOTTOM:
                    BannerPosition = AdPosition.Bottom;
                    break;
            }
            switch (EMSettings.FetchBannerSize())
            {
                case BannerSizes.SMART:
                    BannerSize = AdSize.SmartBanner;
                    break;
                case BannerSizes.STANDARD:
                    BannerSize = AdSize.Banner;
                    break;


            }
        }

        #endregion

        #region Event Handlers

        //Request a new Interstital ad whenever the previous one is closed.
        public void HandleInterstitialClosed(object sender, System.EventArgs args)
        {
            EasyMonetizer.ShowMessage("AdMob: Interstitial Ad Closed.");
            RequestInterstitialAd();
        }

        /// <summary>
        /// Reports the network name "AdMob" to the EasyMonetizer component, which must sit on this
        /// same GameObject, then loads the next rewarded video.
        /// </summary>
        public void HandleRewardBasedVideoRewarded(object sender, Reward args)
        {
            EasyMonetizer.ShowMessage("AdMob: Rewarded Ad Shown.");
            this.gameObject.GetComponent<EasyMonetizer>().RewardedVideoCompleteCallBack("AdMob");
            RequestRewardedVideoAd();
        }

        #endregion
    }
}
