/*
 * Static wrapper over the EasyMonetizer singleton. Every method checks that EasyMonetizer.Instance
 * exists and logs a warning when it does not, and most show calls are skipped once
 * SaveData.Instance.RemoveAds is true. ShowAds is the routing entry point: based on GDKSettings
 * and the caller's flags, it picks a network interstitial, a house ad (Heyzap tried before Raven)
 * or a mix. Two counters in SaveData.Instance pace how often house ads appear and are saved
 * through GDK_SaveLoad.SaveProgress only when they wrap back to 1.
 */
using BrireLio.EasyMonetizer;
using UnityEngine;

public class AdsManager
{

    public static void ShowAds(int id, bool enableAd, AdTypes adType, Scenes currentScene)
    {
        // When advertisements are disabled in settings, nothing is shown and no counter changes.
        if (GDKSettings.IsAdvertisementsEnabled() == true)
        {
            //Check for Amazon Store Distribution
            if (GDKSettings.IsAmazonDevice() == false)
            {
                //Check which sequence ad is to be played
                if (enableAd == true)
                {
                    // An adType outside these three cases shows nothing.
                    switch (adType)
                    {
                        case AdTypes.NetworkAd: ShowAdvertisement(id, currentScene.ToString()); break;
                        case AdTypes.CrossPromo: ShowHouseAdvertisement(id, currentScene.ToString()); break;
                        case AdTypes.Both: ShowBothAdvertisements(id, currentScene.ToString()); break;
                    }
                }
                else
                {
                    // A false enableAd sends the call to the paced house-ad path, which from a
                    // counter of 1 tries a house ad on only one call in six.
                    ShowHouseAdvertisementConditional(id, currentScene.ToString());
                }
            }
            else
            {
                // On Amazon devices only the network interstitial is used, whatever enableAd and
                // adType say.
                ShowAdvertisement(id, currentScene.ToString());
            }
        }
    }

    /// <summary>
    /// Shows Raven Advertisement.
    /// </summary>
    public static void ShowAdvertisement(int sequenceID, string SceneName)
    {
        if (EasyMonetizer.Instance != null)
        {
            // RemoveAds blocks the interstitial here, so every fallback path that ends in this
            // method honours it too.
            if (SaveData.Instance.RemoveAds == false)
            {
                Debug.Log("Show Advertisement Called ----------> Sequence ID : " + sequenceID + " | Scene : " + SceneName);
                EasyMonetizer.Instance.ShowInterstitialAd(sequenceID);
            }
        }
        else if (EasyMonetizer.Instance == null)
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Shows House Advertisement. Like Heyzap or Raven.
    /// </summary>
    public static void ShowHouseAdvertisement(int sequenceID, string SceneName)
    {
        if (SaveData.Instance.RemoveAds == false)
        {
            // With cross promo disabled, this method shows nothing, not even the network fallback.
            if (GDKSettings.IsCrossPromoEnabled() == true)
            {
                if (EasyMonetizer.Instance == null)
                {
                    Debug.LogWarning("EasyAds Instance Not Found !");
                }
                else if (EasyMonetizer.Instance.ShowHeyzapInterstitialAd())
                {
                    // The banner is hidden only after a house ad call returns true.
                    HideBanner();
                    Debug.Log("Show House Advertisement (Heyzap) Called ----------> Scene : " + SceneName);
                }
                else if (EasyMonetizer.Instance.ShowRavenInterstitialAd())
                {
                    HideBanner();
                    Debug.Log("Show House Advertisement (Raven) Called ----------> Scene : " + SceneName);
                }
                else
                {
                    // The network interstitial is the fallback when both house ad calls return
                    // false.
                    ShowAdvertisement(sequenceID, SceneName);
                }
            }
        }
    }

    public static void ShowHouseAdvertisementConditional(int sequenceID, string SceneName)
    {
        if (SaveData.Instance.RemoveAds == false)
        {
            if (GDKSettings.IsCrossPromoEnabled() == true)
            {
                if (EasyMonetizer.Instance != null)
                {
                    // Only counter values divisible by 5 try a house ad. Unlike
                    // ShowHouseAdvertisement, nothing is shown if both house calls return false.
                    if (SaveData.Instance.RavenAdsConditionalCounter % 5 == 0)
                    {
                        if (EasyMonetizer.Instance.ShowHeyzapInterstitialAd())
                        {
                            HideBanner();
                            Debug.Log("Show House Advertisement (Heyzap) Called ----------> Scene : " + SceneName);
                        }
                        else if (EasyMonetizer.Instance.ShowRavenInterstitialAd())
                        {
                            HideBanner();
                            Debug.Log("Show House Advertisement (Raven) Called ----------> Scene : " + SceneName);
                        }
                    }
                    // The post-increment compares the old value. From 1, the counter runs 1 to 6,
                    // and the house attempt happens at 5. The call at 6 sees 6 > 5, so the counter
                    // is reset to 1 and saved.
                    if (SaveData.Instance.RavenAdsConditionalCounter++ > 5) { SaveData.Instance.RavenAdsConditionalCounter = 1; GDK_SaveLoad.SaveProgress(); }
                }
                else if (EasyMonetizer.Instance == null)
                {
                    Debug.LogWarning("EasyAds Instance Not Found !");
                }
            }
        }
    }

    /// <summary>
    /// Shows Both Advertisements. Like Heyzap and Raven.
    /// </summary>
    public static void ShowBothAdvertisements(int sequenceID, string SceneName)
    {
        if (SaveData.Instance.RemoveAds == false)
        {
            if (EasyMonetizer.Instance != null)
            {
                // Even counter values try house ads when cross promo is enabled; odd values, or
                // disabled cross promo, go straight to the network interstitial.
                if ((SaveData.Instance.RavenAdsCounter % 2 == 0) && GDKSettings.IsCrossPromoEnabled() == true)
                {
                    if (EasyMonetizer.Instance.ShowHeyzapInterstitialAd())
                    {
                        HideBanner();
                        Debug.Log("Show House Advertisement Called ----------> Scene : " + SceneName);
                    }
                    else if (EasyMonetizer.Instance.ShowRavenInterstitialAd())
                    {
                        HideBanner();
                        Debug.Log("Show House Advertisement (Raven) Called ----------> Scene : " + SceneName);
                    }
                    else { ShowAdvertisement(sequenceID, SceneName); }
                }
                else
                {
                    ShowAdvertisement(sequenceID, SceneName);
                }
                // Same post-increment pattern: starting at 1, successive calls see 1, 2, 3, so the
                // order is network, house, network. The third call finds 3 > 2, resets the counter
                // to 1 and saves. The increments between resets are not saved here.
                if (SaveData.Instance.RavenAdsCounter++ > 2) { SaveData.Instance.RavenAdsCounter = 1; GDK_SaveLoad.SaveProgress(); }
            }
            else if (EasyMonetizer.Instance == null)
            {
                Debug.LogWarning("EasyAds Instance Not Found !");
            }
        }
    }

    public static void ShowIcon()
    {
        if (EasyMonetizer.Instance != null)
        {
            // The icon ad is gated by cross promo only; RemoveAds is not consulted.
            if(GDKSettings.IsCrossPromoEnabled() == true)
            {
                Debug.Log("Show Banner Called ---------->");
                EasyMonetizer.Instance.ShowRavenIconAd();
            }
        }
        else if (EasyMonetizer.Instance == null)
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }
    public static void DestroyIcon()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Destroy Icon Called ---------->");
            EasyMonetizer.Instance.HideRavenIconAd();
        }
        else if (EasyMonetizer.Instance == null)
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }


    public static void ShowRavenNativeAd()
    {
        if (SaveData.Instance.RemoveAds == false)
        {
            if (EasyMonetizer.Instance != null)
            {
                // The Raven native ad needs RemoveAds false, an instance, and cross promo enabled.
                if (GDKSettings.IsCrossPromoEnabled() == true)
                {
                    Debug.Log("Show Native Called ---------->");
                    EasyMonetizer.Instance.ShowRavenNativeAd();
                }
            }
            else if (EasyMonetizer.Instance == null)
            {
                Debug.LogWarning("EasyAds Instance Not Found !");
            }
        }
    }
    public static void HideRavenNativeAd()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Hide Native Called ---------->");
            EasyMonetizer.Instance.HideRavenNativeAd();
        }
        else if (EasyMonetizer.Instance == null)
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    public static void ShowBanner(int index)
    {
        if (EasyMonetizer.Instance != null)
        {
            if (SaveData.Instance.RemoveAds == false)
            {
                Debug.Log("Show Banner Called ---------->");
                EasyMonetizer.Instance.ShowBannerAd(index);
            }
        }
        else if (EasyMonetizer.Instance == null)
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Hide calls skip the RemoveAds check, so a banner can still be hidden after ads are removed.
    /// </summary>
    public static void HideBanner()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Hide Banner Called ---------->");
            EasyMonetizer.Instance.HideBannerAd();
        }
        else if (EasyMonetizer.Instance == null)
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }
    /// <summary>
    /// Calls the same HideBannerAd as HideBanner; only the log text differs.
    /// </summary>
    public static void DestroyBanner()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Destroy Banner Called ---------->");
            EasyMonetizer.Instance.HideBannerAd();
        }
        else if (EasyMonetizer.Instance == null)
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Unlike ShowRavenNativeAd, this native ad is gated by neither RemoveAds nor cross promo.
    /// </summary>
    public static void ShowNativeAd(int index)
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Show NativeAd Called ---------->");
            EasyMonetizer.Instance.ShowNativeAd(index);
        }
        else if (EasyMonetizer.Instance == null)
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }
    public static void HideNativeAd()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Destroy NativeAd Called ---------->");
            EasyMonetizer.Instance.HideNativeAd();
        }
        else if (EasyMonetizer.Instance == null)
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Both overloads forward the scene name, and in the second form a level index, to
    /// EasyMonetizer. With no instance, the event is dropped after a warning.
    /// </summary>
    public static void SceneLoadEvent(string CurrentScene)
    {
        if (EasyMonetizer.Instance != null)
        {           
            EasyMonetizer.Instance.SceneLoadedEvent(CurrentScene);           
        }
        else if (EasyMonetizer.Instance == null)
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }
    public static void SceneLoadEvent(string CurrentScene, int LevelIndex)
    {
        if (EasyMonetizer.Instance != null)
        {              
            EasyMonetizer.Instance.SceneLoadedEvent(CurrentScene, LevelIndex);           
        }
        else if (EasyMonetizer.Instance == null)
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Level events forward only the index; nothing in SaveData changes.
    /// </summary>
    public static void LevelCompletedEvent(int levelIndex)
    {
        if (EasyMonetizer.Instance != null)
        {            
            EasyMonetizer.Instance.LevelCompletedEvent(levelIndex);         
        }
        else if (EasyMonetizer.Instance == null)
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }
    public static void LevelFailedEvent(int levelIndex)
    {
        if (EasyMonetizer.Instance != null)
        {           
            EasyMonetizer.Instance.LevelFailedEvent(levelIndex);         
        }
        else if (EasyMonetizer.Instance == null)
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Hides the banner first, then sets RemoveAds and saves, so later show calls that check
    /// RemoveAds do nothing.
    /// </summary>
    public static void PermenantRemoveAds()
    {
        DestroyBanner();
        SaveData.Instance.RemoveAds = true; GDK_SaveLoad.SaveProgress();
    }

}
