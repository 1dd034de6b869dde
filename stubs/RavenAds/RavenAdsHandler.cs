// Stand-in for BrireLio's RavenAds (house ads) client: no ad server; once initialized its icon, interstitial and native house ads are available and print what they show.
using BrireLio.EasyMonetizer;
using UnityEngine;

public class RavenAdsHandler : MonoBehaviour
{
    public static RavenAdsHandler Instance { get; private set; }

    bool initialized;
    bool showLogs;
    BrandNames brand;
    IconPosition position;
    bool iconShown;
    bool nativeShown;

    void Awake()
    {
        Instance = this;
    }

    public void Initialize(bool showLogs, string signature, BrandNames brand, IconPosition position)
    {
        this.showLogs = showLogs;
        this.brand = brand;
        this.position = position;
        initialized = !string.IsNullOrEmpty(signature);
        if (showLogs)
        {
            Debug.Log("[stand-in RavenAds] " + (initialized ? "initialized for " + brand : "not initialized: no signature"));
        }
    }

    public bool IsIconAdAvailable()
    {
        return initialized;
    }

    public void ShowIconAd()
    {
        if (!initialized)
        {
            return;
        }
        iconShown = true;
        Debug.Log("[stand-in RavenAds] showing icon ad for " + brand + " at " + position);
    }

    // The icon shown when no house ad is available: the brand's own, linking to its store page.
    public void ShowFailOverIcon()
    {
        iconShown = true;
        Debug.Log("[stand-in RavenAds] showing fail-over icon for " + brand + " at " + position);
    }

    public void DestroyIcon()
    {
        if (iconShown)
        {
            iconShown = false;
            if (showLogs)
            {
                Debug.Log("[stand-in RavenAds] icon removed");
            }
        }
    }

    public bool IsInterstitialAdAvailable()
    {
        return initialized;
    }

    public void ShowInterstitialAd()
    {
        if (initialized)
        {
            Debug.Log("[stand-in RavenAds] showing interstitial ad for " + brand);
        }
    }

    public bool ShowNativeAd()
    {
        if (!initialized)
        {
            return false;
        }
        nativeShown = true;
        Debug.Log("[stand-in RavenAds] showing native ad for " + brand);
        return true;
    }

    public void HideNativeAd()
    {
        if (nativeShown)
        {
            nativeShown = false;
            if (showLogs)
            {
                Debug.Log("[stand-in RavenAds] native ad hidden");
            }
        }
    }
}
