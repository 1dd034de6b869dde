/*
 * Holds the player's persistent progress and settings in one serializable object. The static
 * Instance is the live copy that other code reads and changes, and SaveObjectCreator builds a
 * fresh snapshot of it through the parameterized constructor.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SaveData
{
    public static SaveData Instance;
    #region Variables

    public bool RemoveAds;
    public int Coins;

    //Backgroud
    public bool BackGround1;
    public bool BackGround2;
    public bool BackGround3;

    public float MusicVolume = 1; //Default
    public float SFXVolume = 1; //Default

    public int Level = 1; //Default

    public bool AllPlayersUnlock = true; //Default
    public bool AllLevelsLock = true; //Default
    public bool BuyAllInapps = true; //Default

    //Ads
    public int RavenAdsCounter = 1; //Default
    /// <summary>
    /// Both ad counters start at 1. AdsManager increments them on each paced call and resets them
    /// to 1, saving, once they pass 2 and 5 respectively.
    /// </summary>
    public int RavenAdsConditionalCounter = 1; //Default

    public string hashOfSaveData;
    public List<bool> isPlayerUnlocked = new List<bool>();
    #endregion
    #region ConstructorFunctions
    public SaveData() {}

    public SaveData(bool ads, int levels, int coins, bool allPlayersUnlock, bool allLevelsLock, bool buyAllInapps, List<bool> players,
        bool backGround1, bool backGround2, bool backGround3, int adsCounter, int adsConditionalCounter) 
    {
        RemoveAds = ads;       
        Level = levels;
        Coins = coins;      
        AllPlayersUnlock = allPlayersUnlock;
        AllLevelsLock = allLevelsLock;
        BuyAllInapps = buyAllInapps;
        // Stores the caller's list reference, so a snapshot and Instance share one list of unlock
        // flags.
        isPlayerUnlocked = players;
        BackGround1 = backGround1;
        BackGround2 = backGround2;
        BackGround3 = backGround3;
        RavenAdsCounter = adsCounter;
        RavenAdsConditionalCounter = adsConditionalCounter;
    }
    #endregion
    #region CustomFunctions
    /// <summary>
    /// Copies from the static Instance rather than from this object, so Instance must be set first.
    /// MusicVolume, SFXVolume and hashOfSaveData are not passed and keep their field defaults.
    /// </summary>
    public SaveData SaveObjectCreator() {
        return new SaveData(Instance.RemoveAds, Instance.Level, Instance.Coins,Instance.AllPlayersUnlock, Instance.AllLevelsLock, Instance.BuyAllInapps, Instance.isPlayerUnlocked,
            Instance.BackGround1,Instance.BackGround2, Instance.BackGround3, Instance.RavenAdsCounter, Instance.RavenAdsConditionalCounter);
    }
    #endregion
}
