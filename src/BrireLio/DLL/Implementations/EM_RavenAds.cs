/*
 * Wraps a RavenAdsHandler that this component adds to its own GameObject. InitializeRavenAds reads
 * the signature, log flag, icon position and brand from EMSettings and passes them to the handler.
 * The icon, interstitial and native methods only forward to RavenAdsHandler.Instance and turn its
 * availability checks into a bool telling the caller whether an ad was shown.
 */
using BrireLio.EasyMonetizer;
using UnityEngine;

public class EM_RavenAds : MonoBehaviour
{
    #region Initialization

    private bool ShowLogs;
    private string UserSignature;
    private BrandNames Brand;
    private IconPosition Position;

    public void InitializeRavenAds()
    {
        // With an empty signature the handler component is never added, and only an error is
        // logged.
        if (EMSettings.GetUserSignature() != string.Empty)
        {
            // The component is added before RavenAdsHandler.Instance.Initialize is called.
            gameObject.AddComponent<RavenAdsHandler>();

            UserSignature = EMSettings.GetUserSignature();
            ShowLogs = EMSettings.IsShowLogsEnabled();
            Position = EMSettings.GetRavenIconPosition();
            Brand = EMSettings.GetProjectBrand();

            RavenAdsHandler.Instance.Initialize(ShowLogs, UserSignature, Brand, Position);
        }
        else
        {
            Debug.LogError("EasyMonetizer: Failed to Initialize RaveAds. No signature provided in EMSettings.");
        }
    }

    #endregion

    #region Icon

    private bool adAvailability;

    public bool ShowRavenIcon()
    {
        // Even when no icon ad is available, a fail-over icon is still shown, but the method
        // returns false.
        if (RavenAdsHandler.Instance.IsIconAdAvailable())
        {
            RavenAdsHandler.Instance.ShowIconAd();
            return true;
        }
        else
        {
            RavenAdsHandler.Instance.ShowFailOverIcon();
            return false;
        }
    }

    public void DestroyIcon()
    {
        RavenAdsHandler.Instance.DestroyIcon();
    }

    #endregion

    #region ManagedAds

    public bool ShowRavenInterstitial()
    {
        if (RavenAdsHandler.Instance.IsInterstitialAdAvailable())
        {
            RavenAdsHandler.Instance.ShowInterstitialAd();
            return true;
        }
        else
            return false;
    }

    public bool ShowRavenNativeAd()
    {
        // The result comes straight from ShowNativeAd's own bool, since there is no separate
        // availability check here.
        if (RavenAdsHandler.Instance.ShowNativeAd())
            return true;
        else
            return false;
    }

    public void HideRavenNativeAd()
    {
        RavenAdsHandler.Instance.HideNativeAd();
    }

    #endregion
}
