/*
 * Connects EasyMonetizer to Unity Ads, using the Monetization API for interstitial and rewarded
 * placements and the Advertisement API for banners. InitializeNetwork stores the IDs, passes
 * consent as GDPR metadata and initializes only once. Placements are addressed by the fixed names
 * "banner", "video" and "rewardedVideo". Availability checks only query readiness and never start
 * a request, and only a finished rewarded video reports back to the EasyMonetizer component.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using UnityEngine.Monetization;

namespace BrireLio.EasyMonetizer
{

    public class EM_UnityAds : MonoBehaviour
    {

        UnityAdsIDs AdIDs;

        private bool testMode;


        public void InitializeNetwork(UnityAdsIDs IDs, bool consent)
        {

            EasyMonetizer.ShowMessage("Setting up UnityAds !");

            AdIDs = IDs;

            testMode = EMSettings.IsTestModeEnabled();
            // Nothing is set up when the platform is unsupported or already initialized, so a
            // later consent value is not sent in that case.
            if (Monetization.isSupported)
            {
                if (!Monetization.isInitialized)
                {
                    UnityEngine.Monetization.MetaData gdprMetaData = new UnityEngine.Monetization.MetaData("gdpr");
                    // bool.ToString gives "True" or "False" as the consent value; the metadata is
                    // set before Initialize.
                    gdprMetaData.Set("consent", consent.ToString());
                    Monetization.SetMetaData(gdprMetaData);
                    Monetization.Initialize(AdIDs.AppID, testMode);
                }
            }
        }

        public bool CheckBannerAdAvailability()
        {
            // Banner readiness goes through Advertisement, the same API that Banner.Show uses
            // below.
            return Advertisement.IsReady("banner");
        }

        public bool CheckInterstitialAdAvailability()
        {
            return Monetization.IsReady("video");
        }

        public bool CheckRewardedVideoAdAvailability()
        {
            return Monetization.IsReady("rewardedVideo");
        }


        public bool ShowBannerAd()
        {

            if (CheckBannerAdAvailability())
            {
                Advertisement.Banner.Show("banner");
                return true;

            }

            return false;
        }

        public void HideBannerAd()
        {

            // The true argument asks for the banner to be destroyed rather than just hidden.
            Advertisement.Banner.Hide(true);

        }

        public bool ShowInterstitialAd()
        {
            // No IsReady check here: the `as` cast yields null when the placement is absent or
            // holds another content type, and the method then returns false.
            ShowAdPlacementContent ad = Monetization.GetPlacementContent("video") as ShowAdPlacementContent;

            if (ad != null)
            {
                ad.Show();
                EasyMonetizer.ShowMessage("Displaying UnityAds Interstitial.");
                return true;
            }
            return false;

        }

        public bool ShowRewardedVideoAd()
        {
            ShowAdPlacementContent ad = Monetization.GetPlacementContent("rewardedVideo") as ShowAdPlacementContent;

            if (ad != null)
            {
                ad.Show(HandleShowResult);
                EasyMonetizer.ShowMessage("Displaying UnityAds Rewarded Video.");
                return true;
            }
            return false;

        }

        /// <summary>
        /// Only Finished grants the reward, reported as "UnityAds"; Skipped and Failed are just
        /// logged.
        /// </summary>
        private void HandleShowResult(UnityEngine.Monetization.ShowResult result)
        {
            switch (result)
            {
                case UnityEngine.Monetization.ShowResult.Finished:
                    EasyMonetizer.ShowMessage("Unity Ads: Video was completed.");
                    this.gameObject.GetComponent<EasyMonetizer>().RewardedVideoCompleteCallBack("UnityAds");
                    break;
            
                case UnityEngine.Monetization.ShowResult.Skipped:
                    EasyMonetizer.ShowMessage("Unity Ads: Video was skipped.");
                    break;
                case UnityEngine.Monetization.ShowResult.Failed:
                    EasyMonetizer.ShowMessage("Unity Ads: Video failed to show.");
                    break;
            }
        }

    }

}
