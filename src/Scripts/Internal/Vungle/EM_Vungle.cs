/*
 * Sets up Vungle with an interstitial placement, plus a rewarded placement when its ID is
 * non-empty. Once the SDK reports initialization, both ads are loaded. When any ad finishes, its
 * placement is reloaded. A finished rewarded ad is also reported to the EasyMonetizer component on
 * the same GameObject. The show methods play an ad only if one is available; otherwise they start
 * a load and return false.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BrireLio.EasyMonetizer
{

    public class EM_Vungle : MonoBehaviour
    {
        VungleIDs AdIDs;
        /// <summary>
        /// The keys become the placement list handed to Vungle.init, and every value is set to
        /// false.
        /// </summary>
        Dictionary<string, bool> placements;

        public void InitializeNetwork(VungleIDs IDs, bool consent)
        {

            EasyMonetizer.ShowMessage("Setting up Vungle !");

            AdIDs = IDs;

            // For example, an empty rewarded ID gives a one-element placement array containing
            // only the interstitial ID.
            if (IDs.RewardedVideoPlacementID != string.Empty)
            {
                EasyMonetizer.ShowMessage("Rewarded");
                placements = new Dictionary<string, bool>()
            {
                { AdIDs.InterstitialPlacementID, false },
                { AdIDs.RewardedVideoPlacementID, false },
            };
            }
            else
            {
                EasyMonetizer.ShowMessage("Not Rewarded");
                placements = new Dictionary<string, bool>()
            {
                { AdIDs.InterstitialPlacementID, false }
            };
            }

            // The keys are copied into an array because Vungle.init takes the placements as a
            // string array.
            var PlacementArray = new string[placements.Keys.Count];
            placements.Keys.CopyTo(PlacementArray, 0);
            Vungle.init(AdIDs.AppID, PlacementArray);

            Vungle.onInitializeEvent += () =>
            {
                EasyMonetizer.ShowMessage("Vungle SDK Initialized !");
                // Both loads run here, including the rewarded one.
                RequestInterstitialAd();
                RequestRewardedVideoAd();
            };

            Vungle.onAdFinishedEvent += (placementID, args) =>
            {
                EasyMonetizer.ShowMessage("Ad finished - placementID " + placementID + ", was call to action clicked:" + args.WasCallToActionClicked + ", is completed view:" + args.IsCompletedView);

                // The finished placement is matched against the stored IDs, and an ID matching
                // neither is ignored.
                if (placementID == AdIDs.InterstitialPlacementID)
                {
                    RequestInterstitialAd();
                }
                else if (placementID == AdIDs.RewardedVideoPlacementID)
                {
                    // The reward callback runs for every finished rewarded ad, whatever
                    // IsCompletedView reports, and the next rewarded ad is loaded right after.
                    this.gameObject.GetComponent<EasyMonetizer>().RewardedVideoCompleteCallBack("Vungle");
                    RequestRewardedVideoAd();
                }
            };
        }

        public bool CheckInterstitialAdAvailability()
        {
            // The availability checks only query Vungle and, unlike the show methods, never start
            // a load.
            return Vungle.isAdvertAvailable(AdIDs.InterstitialPlacementID);
        }

        public bool CheckRewardedVideoAdAvailability()
        {
            return Vungle.isAdvertAvailable(AdIDs.RewardedVideoPlacementID);
        }

        public bool ShowInterstitialAd()
        {
            if (Vungle.isAdvertAvailable(AdIDs.InterstitialPlacementID))
            {
                Vungle.playAd(AdIDs.InterstitialPlacementID);
                EasyMonetizer.ShowMessage("Displaying Vungle Interstitial.");
                return true;
            }
            else
            {
                // A failed show starts a load so that a later attempt can succeed.
                RequestInterstitialAd();
                return false;
            }
        }

        public bool ShowRewardedVideoAd()
        {
            if (Vungle.isAdvertAvailable(AdIDs.RewardedVideoPlacementID))
            {
                Vungle.playAd(AdIDs.RewardedVideoPlacementID);
                EasyMonetizer.ShowMessage("Displaying Vungle Rewarded Video.");
                return true;
            }
            else
            {
                RequestRewardedVideoAd();
                return false;
            }
        }

        void RequestInterstitialAd()
        {
            Vungle.loadAd(AdIDs.InterstitialPlacementID);
        }

        void RequestRewardedVideoAd()
        {
            Vungle.loadAd(AdIDs.RewardedVideoPlacementID);
        }

    }

}
