/*
 * Static accessors over the kit's settings asset, which is loaded from Resources on first use and
 * cached. Ad sequences are matched to scenes by comparing each entry's sceneName with a Scenes
 * value's name. Lock status combines a setting with a save-data flag. Store links and the platform
 * name depend on EMSettings' Amazon check.
 */
using System.Collections.Generic;
using UnityEngine;
using BrireLio.EasyMonetizer;

/// <summary>
/// The Game Dev Kit's settings asset (Resources/BrireLio/GameDevKit/GDKSettings).
/// </summary>
public class GDKSettings : ScriptableObject
{
    #region Variables
    public bool EnableAdvertisements = true;
    public bool EnableCrossPromo;
    /// <summary>
    /// Ad settings of each scene; a scene's place in this list is its sequence ID in EMSettings' sequences.
    /// </summary>
    public List<SelectiveAdSequence> AdSequences = new List<SelectiveAdSequence>();
    public float FadeDuration = 0.5f;
    public int PlayableLevels = 10;
    public bool LockLevels = true;
    public bool LockPlayers = true;
    public string MoreFunURL;
    public string FacebookURL;
    [HideInInspector]
    public int TotalPlayers;
    #endregion
    #region Singleton
    private const string GDKSettingsPath = "BrireLio/GameDevKit/GDKSettings";
    private static GDKSettings instance;

    /// <summary>
    /// Loaded once and cached. If the asset is missing, a new instance with the field defaults
    /// above is used, so every getter still returns a value.
    /// </summary>
    private static GDKSettings Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load(GDKSettingsPath) as GDKSettings;
                if (instance == null)
                {
                    instance = CreateInstance<GDKSettings>();
                }
            }
            return instance;
        }
    }
    #endregion
    #region Advertisements
    public static bool IsAdvertisementsEnabled() { return Instance.EnableAdvertisements; }
    public static void SetAdvertisementsEnabled(bool enabled) { Instance.EnableAdvertisements = enabled; }
    public static bool IsCrossPromoEnabled() { return Instance.EnableCrossPromo; }
    public static void SetCrossPromoEnabled(bool enabled) { Instance.EnableCrossPromo = enabled; }

    private static SelectiveAdSequence GetSceneSequence(Scenes scene)
    {
        // The first entry whose name equals the enum's name, for example "GamePlay" for
        // Scenes.GamePlay, or null if there is none.
        return Instance.AdSequences.Find(s => s.sceneName == scene.ToString());
    }

    public static AdTypes GetCurrentSceneAdType(Scenes scene)
    {
        SelectiveAdSequence sequence = GetSceneSequence(scene);
        // A scene with no entry gets NetworkAd.
        return sequence != null ? sequence.adType : AdTypes.NetworkAd;
    }

    public static bool GetCurrentSceneAdStatus(Scenes scene)
    {
        SelectiveAdSequence sequence = GetSceneSequence(scene);
        // On only when useIt is exactly 1; a missing entry is off.
        return sequence != null && sequence.useIt == 1;
    }

    public static int GetCurrentSceneSequenceID(Scenes scene)
    {
        // FindIndex gives -1 for a missing scene, and Max turns that into 0. So a missing scene
        // uses the first sequence, just as the first listed scene does.
        return System.Math.Max(0, Instance.AdSequences.FindIndex(s => s.sceneName == scene.ToString()));
    }

    /// <summary>
    /// Updates the scene's entry, or appends a new one if none exists. The bool is stored as 1 or
    /// 0.
    /// </summary>
    public static void SetAdvertisementSequence(string sceneName, bool useIt, AdTypes adType)
    {
        SelectiveAdSequence sequence = Instance.AdSequences.Find(s => s.sceneName == sceneName);
        if (sequence == null)
        {
            sequence = new SelectiveAdSequence { sceneName = sceneName };
            Instance.AdSequences.Add(sequence);
        }
        sequence.useIt = useIt ? 1 : 0;
        sequence.adType = adType;
    }
    #endregion
    #region Game
    public static float GetFadeDuration() { return Instance.FadeDuration; }
    public static int GetPlayableLevels() { return Instance.PlayableLevels; }
    /// <summary>
    /// Levels are locked while the setting asks for it and all levels have not been bought.
    /// </summary>
    public static bool GetLevelLockStatus() { return Instance.LockLevels && SaveData.Instance.AllLevelsLock; }
    /// <summary>
    /// Players are locked while the setting asks for it and all players have not been bought.
    /// </summary>
    public static bool GetPlayerLockStatus() { return Instance.LockPlayers && SaveData.Instance.AllPlayersUnlock; }
    public static void SetTotalPlayers(int total) { Instance.TotalPlayers = total; }
    #endregion
    #region Links
    public static string GetRateUsURL()
    {
        if (IsAmazonDevice())
            return "amzn://apps/android?p=" + Application.identifier;
        return "https://play.google.com/store/apps/details?id=" + Application.identifier;
    }
    public static string GetMoreFunURL() { return Instance.MoreFunURL; }
    public static string GetFacebookURL() { return Instance.FacebookURL; }
    #endregion
    #region Platform
    public static string GetUserSignature() { return EMSettings.GetUserSignature(); }
    public static bool IsAmazonDevice() { return EMSettings.IsAmazonDevice(); }

    /// <summary>
    /// The platform name sent to the server.
    /// </summary>
    public static string GetCurrentPlatform()
    {
        if (IsAmazonDevice())
            return "Amazon";
        // Only the iPhone player reports iOS. Any other non-Amazon platform, the editor included,
        // reports Android.
        return Application.platform == RuntimePlatform.IPhonePlayer ? "iOS" : "Android";
    }

    /// <summary>
    /// Messages go to the Unity console with a "GDK: " prefix.
    /// </summary>
    public static void ShowMessage(string message) { Debug.Log("GDK: " + message); }
    public static void ShowError(string message) { Debug.LogError("GDK: " + message); }
    #endregion
}
