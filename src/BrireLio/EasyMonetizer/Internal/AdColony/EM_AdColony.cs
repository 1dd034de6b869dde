/*
 * Drives AdColony interstitials through SDK events. InitializeNetwork stores the IDs, registers
 * the event handlers once and configures the SDK with a single interstitial zone and the GDPR
 * consent flag. A completed configuration with zones requests an interstitial, and
 * OnRequestInterstitial stores the loaded ad in InterstitalAd. The availability and show methods
 * test that field. Opening or expiring an ad requests the next one. A configuration that returns
 * no zones calls InitializeNetwork again with the stored IDs and consent.
 */
using System.Collections.Generic;
using UnityEngine;
using AdColony;



namespace BrireLio.EasyMonetizer
{
    public class EM_AdColony : MonoBehaviour
    {

        AdColonyIDs AdIDs;
        AdColony.InterstitialAd InterstitalAd;
        bool consentGiven;
        /// <summary>
        /// Both Start and InitializeNetwork call SetupDelegates, so this flag keeps each handler
        /// from being subscribed twice and firing twice per event.
        /// </summary>
        bool delegatesRegistered;

        private void Start()
        {
            SetupDelegates();
        }

        public void InitializeNetwork(AdColonyIDs IDs, bool consent)
        {
            AdIDs = IDs;
            SetupDelegates();

            EasyMonetizer.ShowMessage("Setting up AdColony !");
            string[] zoneIds = new string[] { AdIDs.InterstitalZoneID };

            AdColony.AppOptions appOptions = new AdColony.AppOptions();

            // GDPR is always marked as required, and only the consent string changes: "1" with
            // consent, "0" without.
            appOptions.GdprRequired = true;
            // Kept so the retry after a failed configuration reuses the same consent.
            consentGiven = consent;
            if (consent)
            {
                appOptions.GdprConsentString = "1";
            }
            else
            {
                appOptions.GdprConsentString = "0";
            }


            appOptions.AdOrientation = AdOrientationType.AdColonyOrientationAll;

            AdColony.Ads.Configure(AdIDs.AppID, appOptions, zoneIds);

        }

        public bool CheckInterstitialAdAvailability()
        {
            // When no ad is loaded, the check starts a request as a side effect. It returns false
            // now, and a later check can return true once OnRequestInterstitial has stored the ad.
            if (InterstitalAd == null)
            {
                RequestInterstitialAd();
                return false;
            }

            return true;

        }

        public bool ShowInterstitialAd()
        {
            if (InterstitalAd != null)
            {
                // InterstitalAd is not cleared here. The OnOpened handler clears it through
                // RequestInterstitialAd, so the same ad is not shown again.
                AdColony.Ads.ShowAd(InterstitalAd);
                EasyMonetizer.ShowMessage("Displaying AdColony Interstitial.");
                return true;
            }
            else
            {
                RequestInterstitialAd();
                return false;
            }
        }

        void RequestInterstitialAd()
        {

            // Cleared first so availability stays false until the SDK delivers the new ad.
            InterstitalAd = null;
            
            AdColony.AdOptions adOptions = new AdColony.AdOptions();

            adOptions.ShowPrePopup = true;
            adOptions.ShowPostPopup = true;

            AdColony.Ads.RequestInterstitialAd(AdIDs.InterstitalZoneID, adOptions);
            
        }

        void SetupDelegates()
        {
            if (delegatesRegistered)
                return;
            delegatesRegistered = true;

            //Setting up Ad Events
            Ads.OnConfigurationCompleted += delegate (List<Zone> zones_)
            {
                if (zones_ != null && zones_.Count > 0)
                {
                    EasyMonetizer.ShowMessage("AdColony Configured !");
                    // When zones are retrieved from the server, request an ad for a zone.
                    RequestInterstitialAd();
                }
                else
                {

                    EasyMonetizer.ShowWarning("AdColony Configuration Failed !");
                    // Configuration is retried immediately with the same stored IDs and consent.
                    InitializeNetwork(AdIDs, consentGiven);

                }

            };

            AdColony.Ads.OnRequestInterstitial += delegate (AdColony.InterstitialAd ad_)
            {
                EasyMonetizer.ShowMessage("AdColony.Ads.OnRequestInterstitial called" + ad_.ZoneId);
                InterstitalAd = ad_;
            };

            AdColony.Ads.OnOpened += delegate (AdColony.InterstitialAd ad_)
            {
                EasyMonetizer.ShowMessage("AdColony.Ads.OnOpened called");
                // Requesting here also nulls InterstitalAd, so the ad that just opened is never
                // reused.
                RequestInterstitialAd();
            };

            AdColony.Ads.OnExpiring += delegate (AdColony.InterstitialAd ad_)
            {
                EasyMonetizer.ShowMessage("AdColony.Ads.OnExpiring called");
                RequestInterstitialAd();
            };

            AdColony.Ads.OnIAPOpportunity += delegate (AdColony.InterstitialAd ad_, string iapProductId_, AdsIAPEngagementType engagement_)
            {
                Debug.Log("AdColony.Ads.OnIAPOpportunity called");
            };

            AdColony.Ads.OnCustomMessageReceived += delegate (string type, string message)
            {
                Debug.Log(string.Format("AdColony.Ads.OnCustomMessageReceived called\n\ttype: {0}\n\tmessage: {1}", type, message));
            };
        }
    }

}
