using System;
using UnityEngine;

/// <summary>
/// Lazily created singleton. It is a plain class held in a static field, not a scene object, so its
/// values outlive any one scene.
/// </summary>
public class GameManager
{
    #region PublicVariables
    /// <summary>
    /// Allows the first version of level manager to spawn saved level.
    /// </summary>
    public bool FirstLaunch = true;
    /// <summary>
    /// This is auotmatically cached when the scene loads.
    /// </summary>
    [HideInInspector]
    public GDK_GameController GC;
    public GameMode CurrentGameMode;
    public GameState CurrentGameState;
    public int CurrentLevel = 1;
    public int CurrentPlayer = 1; 
    public Scenes NextSceneToLoad;
    public Scenes SessionStartScene = Scenes.GamePlay;
    public int ExtraSpawnCount;
    public bool FirstStartCheck;
    public bool GameInitialized;
    public int BackGroundValue;
    public int Objectives = 0;
    #endregion
    #region GameManagerInstance
    private static GameManager instance = null;

    private GameManager()
    {
    }
    public static GameManager Instance {
        get 
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
    #endregion
    #region PublicFunctions
    /// <summary>
    /// Runs only once per session. A fresh SaveData is assigned to Instance before LoadProgress is
    /// called.
    /// </summary>
    public void InitializeGame()
    {
        if (GameInitialized == false)
        {
            SaveData.Instance = new SaveData();
            GDK_SaveLoad.LoadProgress();
            GameInitialized = true;
        }
    }
    public void InitializeGC()
    {
        // The scene needs an object tagged GameController that carries GDK_GameController, or this
        // throws. GC points at a scene object, so it has to be re-cached in each scene.
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GDK_GameController>();
    }
    /// <summary>
    /// Indicates that any given objetive is called.
    /// </summary>
    public void ObjectiveComplete()
    {
        // Objectives never drops below 0 here. CheckLevelStatus(0) therefore runs on every call
        // unless Objectives was set negative elsewhere.
        if (Objectives > 0)
            Objectives--;

        if (Objectives >= 0)
            GC.CheckLevelStatus(0);
    }
    /// <summary>
    /// Indicates that game game is total wasted.
    /// </summary>
    public void GameLoose(int reasonIndex = 0)
    {
        // Only the first loss reports to GC. Later calls just log a warning until CurrentGameState
        // changes.
        if (instance.CurrentGameState.Equals(GameState.GameLoose) == false)
        {
            instance.CurrentGameState = GameState.GameLoose;
            GC.CheckLevelStatus(reasonIndex);
        }
        else { Debug.LogWarning("Game loose is being called multiple times !"); }
    }

    /// <summary>
    /// Swtiches the player form the list.
    /// </summary>
    public void SwitchPlayer(int index, bool disableCurrentPlayer)
    {
        GC.SwitchPlayer(index, disableCurrentPlayer);
    }

    /// <summary>
    /// Pauses the current timer.
    /// </summary>
    public void PauseTimer()
    {
        // Only the state changes here. Whatever reads CurrentGameState does the actual pausing.
        CurrentGameState = GameState.GamePaused;
    }
    /// <summary>
    /// Resumes the current timer.
    /// </summary>
    public void ResumeTimer()
    {
        CurrentGameState = GameState.GameResumed;
    }
    /// <summary>
    /// Returns true if SFX Controller is available.
    /// </summary>
    public bool IsSFXControllerAvailable() { if (GDK_SFXController.Instance) { return true; } else { return false; } }
    #endregion
}
