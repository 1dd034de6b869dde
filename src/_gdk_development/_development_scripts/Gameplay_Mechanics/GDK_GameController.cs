/*
 * Runs one gameplay scene. On Start it resets the UI and time scale, picks the level and player
 * from GameManager or from the inspector's debug values, places players and items at their spawn
 * points, and activates either one entry of Levels or the SurvivalLevel. Each finished objective
 * comes back through CheckLevelStatus, which advances CompletedObjectives and
 * ObjectiveMarkerCount. On a loss or after the last objective it starts LevelStatusVerified, which
 * stops the timer, saves progress and shows the result panels and an ad. GameManager.Instance
 * holds the state, the mode and the objective count shared across all of this. Scene loads go
 * through the fader, behind a flag that lets only one load start.
 */
using BrireLio.GameDevKit.GameController;
using Sirenix.OdinInspector;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Most fields below are inspector settings grouped for display; the private fields after them hold
/// the runtime state that the setup methods fill in and the objective flow updates.
/// </summary>
public class GDK_GameController : MonoBehaviour
{
    /// <summary>
    /// Scenes used by LoadPreviousLevel and LoadNextLevel. They are either loaded directly or
    /// handed to the loading screen through GameManager.NextSceneToLoad, depending on
    /// EnableLoadingScreen.
    /// </summary>
    [BoxGroup("GameController/Scene Settings", ShowLabel = true, CenterLabel = false)]
    [VerticalGroup("GameController", PaddingTop = 5)]
    [SerializeField]
    private Scenes PreviousScene;
    [BoxGroup("GameController/Scene Settings", ShowLabel = true, CenterLabel = false)]
    [SerializeField]
    private Scenes NextScene;
    [BoxGroup("GameController/Scene Settings", ShowLabel = true, CenterLabel = false)]
    [SerializeField]
    private bool EnableLoadingScreen;

    /// <summary>
    /// Used as the game mode only when the session started in the gameplay scene itself; otherwise
    /// the mode already stored in GameManager is kept.
    /// </summary>
    [Title("Mode Info", "", TitleAlignments.Left, true, true)]
    [FoldoutGroup("Debug/Debug Information", 0)]
    [VerticalGroup("Debug", PaddingTop = 5)]
    [SerializeField]
    private GameMode ModeType;
    /// <summary>
    /// One-based level number, used when the session starts directly in this scene. InitializeLevel
    /// writes the level actually chosen back here, so the inspector shows the real value.
    /// </summary>
    [FoldoutGroup("Debug/Debug Information", 0)]
    [Title("Level Info", "", TitleAlignments.Left, true, true)]
    [CustomValueDrawer("TotalLevels")]
    [SerializeField]
    private int StartLevel;
    /// <summary>
    /// When set, StartPlayer overrides each level's primary player. InitializeLevel clears it once
    /// the player has been chosen.
    /// </summary>
    [FoldoutGroup("Debug/Debug Information", 0)]
    [Title("Player Info", "", TitleAlignments.Left, true, true)]
    [SerializeField]
    private bool DebugStartPlayer;
    /// <summary>
    /// One-based index into Players, so 1 selects Players[0].
    /// </summary>
    [FoldoutGroup("Debug/Debug Information", 0)]
    [CustomValueDrawer("TotalPlayers")]
    [ShowIf("DebugStartPlayer",true)]
    [SerializeField]
    private int StartPlayer;
    [FoldoutGroup("Debug/Debug Information", 0)]
    [Title("Timer Info", "", TitleAlignments.Left, true, true)]

    [FoldoutGroup("Debug/Debug Information", 0)]
    [InlineButton("IncreaseTime", null)]
    [DisableInEditorMode]
    [SerializeField]
    private int LevelTime;

    /// <summary>
    /// Read-only mirrors of the objective progress. CompletedObjectives also serves as the index of
    /// the objective whose completion callback runs next.
    /// </summary>
    [FoldoutGroup("Debug/Debug Information", 0)]
    [Title("Objectives Info", "", TitleAlignments.Left, true, true)]
    [ReadOnly]
    [SerializeField]
    private int TotalObjectives;
    [ReadOnly]
    [FoldoutGroup("Debug/Debug Information", 0)]
    [SerializeField]
    private int CompletedObjectives;
    [ReadOnly]
    [FoldoutGroup("Debug/Debug Information", 0)]
    [SerializeField]
    private int RemainingObjectives;

    [FoldoutGroup("UI/UI References", 0)]
    [VerticalGroup("UI", PaddingTop = 5)]
    [Indent]
    [SerializeField]
    private GamePlayUI Interface;

    /// <summary>
    /// When set, every player object starts hidden; SwitchPlayer later reactivates the chosen one.
    /// </summary>
    [FoldoutGroup("Player/Player Settings", 0)]
    [VerticalGroup("Player", PaddingTop = 5)]
    [SerializeField]
    private bool DeactivateOnStart;
    [FoldoutGroup("Player/Player Settings", 0)]
    [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false, ListElementLabelName = "GetPlayerName", ShowPaging = true, NumberOfItemsPerPage = 20)]
    [SerializeField]
    private PlayerAttributes[] Players;

    /// <summary>
    /// Shows the level brief with its text and nearly stops time when the first objective
    /// instruction is displayed.
    /// </summary>
    [FoldoutGroup("Level/Game Levels", 0)]
    [BoxGroup("Level/Game Levels/Brief", false, false, 0)]
    [SerializeField]
    [Tooltip("Enable this option to show a briefing screen before the level starts.")]
    bool EnableBriefing;
    [FoldoutGroup("Level/Game Levels", 0)]
    [VerticalGroup("Level", PaddingTop = 5)]
    [SerializeField]
    [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = true, ListElementLabelName = "GetLevelName", ShowPaging = true, NumberOfItemsPerPage = 20)]
    private LevelData[] Levels;

    [FoldoutGroup("Survival/Survival Level", 0)]
    [BoxGroup("Survival/Survival Level/Brief", false, false, 0)]
    [SerializeField]
    [Tooltip("Enable this option to show a briefing screen before the level starts.")]
    bool EnableSurvivalBriefing;
    [FoldoutGroup("Survival/Survival Level", 0)]
    [VerticalGroup("Survival", PaddingTop = 5)]
    [SerializeField]
    [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false, ListElementLabelName = "GetLevelName", ShowPaging = true, NumberOfItemsPerPage = 20)]
    private LevelData SurvivalLevel;

    /// <summary>
    /// When set, a loss shows the entry of Reasons picked by the index passed to CheckLevelStatus.
    /// Survival mode turns it off.
    /// </summary>
    [FoldoutGroup("Failure/Failure States", 0)]
    [VerticalGroup("Failure", PaddingTop = 5)]
    public bool EnableReason;
    [FoldoutGroup("Failure/Failure States", 0)]
    [ShowIf("EnableReason", true)]
    [Tooltip("Gameover information is optional. This will not appear if un-checked.")]
    public GameOverReason[] Reasons;

    /// <summary>
    /// Seconds waited after a win or a loss before the result panel appears. WaitForSeconds uses
    /// scaled time.
    /// </summary>
    [FoldoutGroup("Delay/Level End Delay", 0)]
    [VerticalGroup("Delay", PaddingTop = 5)]
    public float GameWinDelay;
    [FoldoutGroup("Delay/Level End Delay", 0)]
    public float GameLooseDelay;

    /// <summary>
    /// Ad settings for this scene, read from GDKSettings in InitializeScene.
    /// </summary>
    bool EnableAd;
    int SequenceID;
    AdTypes AdType;
    /// <summary>
    /// One-based level number. Every level lookup uses Levels[currentLevel - 1].
    /// </summary>
    int currentLevel;
    /// <summary>
    /// One-based player number, matching StartPlayer and SwitchPlayer.
    /// </summary>
    int currentPlayer;
    int minutes;
    int seconds;
    string currentTime;
    int Rewardamount = 0;
    /// <summary>
    /// Index of the next objective whose instruction will be shown. It equals the objective count
    /// once the last marker has been hidden.
    /// </summary>
    int ObjectiveMarkerCount = 0;
    /// <summary>
    /// Player object currently active; SwitchPlayer deactivates it before picking the next one.
    /// </summary>
    GameObject MainPlayer;
    Scenes CurrentScene;
    /// <summary>
    /// Set by the first load request so that repeated button presses cannot start a second scene
    /// load.
    /// </summary>
    bool StartLoadNextScene;
    [HideInInspector]
    public bool BackFlipCheck = false, FrontFlipCheck = false;
    public GameObject[] BackGrounds, Demo;
    public GameObject LeftButton, RightButton;
    public int TutorialCounter = 0;

    int reward;
    float TimePerct;
    /// <summary>
    /// Defaults that InitializeScene replaces with the values from GDKSettings.
    /// </summary>
    float FadeDuration = 0.5f;
    int PlayableLevels = 10;

    /// <summary>
    /// Inspector button handler. Thirty seconds are added to the running countdown; for example 45
    /// becomes 75, which GameTimer then shows as 01:15.
    /// </summary>
    void IncreaseTime()
    {
        LevelTime = LevelTime + 30;
    }

    // Start called before the first frame update.
    void Start()
    {
        // The order of the calls matters. The level and player must be chosen before SpawnPlayers
        // reads Levels[currentLevel - 1], and players must be placed before ActivateCurrentLevel
        // destroys the spawn point parents. Afterwards, the brief is closed and time restored on
        // respawn reloads and on levels above 1, so only a fresh start of level 1 keeps it open.
        BackGrounds[GameManager.Instance.BackGroundValue].SetActive(true);
        GameManager.Instance.InitializeGame();
        GameManager.Instance.InitializeGC();

        InitializeScene();
        InitializeLevel();
        InitializePlayers();
        SpawnPlayers();
        // Only a session that started in this scene takes the inspector's ModeType; sessions
        // coming from menus keep the mode GameManager already holds.
        switch (GameManager.Instance.SessionStartScene)
        {
            case Scenes.GamePlay:

                GameManager.Instance.CurrentGameMode = this.ModeType;
                break;
        }

        switch (GameManager.Instance.CurrentGameMode)
        {
            case GameMode.LevelMode:
                SetupCurrentLevel();
                ActivateCurrentLevel();
             
                break;
            case GameMode.SurvivalMode:
                ActivateSurvivalMode();
              
                break;
        }

        AdsManager.SceneLoadEvent(CurrentScene.ToString());
        // HideLevelBrief also plays the button sound and sets the state to GameResumed.
        if (GameManager.Instance.FirstStartCheck == true)
        {
            this.HideLevelBrief();
        }
        if (currentLevel > 1)
        {
            this.HideLevelBrief();
        }
    }
    /// <summary>
    /// Resets everything a previous scene may have left behind. Time scale returns to 1, because
    /// the pause, brief and result paths set it close to zero. Audio is unpaused and every result
    /// and overlay panel is hidden before setup turns the needed ones back on.
    /// </summary>
    void InitializeScene()
    {
        Time.timeScale = 1;
        AdsManager.HideBanner();
        GameManager.Instance.CurrentGameState = GameState.None;
        CurrentScene = Scenes.GamePlay;
        PlayableLevels = GDKSettings.GetPlayableLevels();
        FadeDuration = GDKSettings.GetFadeDuration();
        AdType = GDKSettings.GetCurrentSceneAdType(CurrentScene);
        SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
        EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);
        AudioListener.pause = false;
        Interface.PauseScreen.SetActive(false);
        Interface.LevelBrief.SetActive(false);
        Interface.LevelFailed.SetActive(false);
        Interface.LevelComplete.SetActive(false);
        Interface.GameComplete.SetActive(false);
        Interface.RewardsPanel.SetActive(false);
        Interface.GameTimer.SetActive(false);
        Interface.ReasonPanel.SetActive(false);
    }
    /// <summary>
    /// Survival setup. Every regular level object is destroyed, the survival level is turned on,
    /// the objective text panel is hidden and game-over reasons are switched off. Timer and item
    /// handling follow the same steps as ActivateCurrentLevel, but read SurvivalLevel.
    /// </summary>
    void ActivateSurvivalMode()
    {
        EnableReason = false;
        Interface.ObjectiveText.transform.parent.gameObject.SetActive(false);
        TotalObjectives = SurvivalLevel.Objectives.Length;
        RemainingObjectives = TotalObjectives;
        CompletedObjectives = 0;
        GameManager.Instance.Objectives = TotalObjectives;
        // Total seconds from the configured minutes and seconds, e.g. 2 minutes and 30 seconds
        // gives 150, shown as 02:30.
        LevelTime = SurvivalLevel.Minutes * 60 + SurvivalLevel.Seconds;
        if (SurvivalLevel.EnableTimer == true)
        {
            Interface.GameTimer.SetActive(true);
            minutes = SurvivalLevel.Minutes;
            seconds = SurvivalLevel.Seconds;
            currentTime = string.Format("{0:00}:{1:00}", minutes, seconds);
            Interface.TimerText.text = currentTime;
            // GameTimer is called by name, so renaming that method silently stops the countdown.
            // The first call runs at once and the rest follow every second of scaled time.
            InvokeRepeating("GameTimer", 0.0f, 1f);
        }
        else
        {
            Interface.GameTimer.SetActive(false);
        }
        for (int i = 0; i < Levels.Length; i++)
        {
            Destroy(Levels[i].LevelObject);
        }
        SurvivalLevel.LevelObject.SetActive(true);

        if (SurvivalLevel.Items.Length > 0)
        {
            for (int i = 0; i < SurvivalLevel.Items.Length; i++)
            {
                SetObjectPosition(SurvivalLevel.Items[i].Item, SurvivalLevel.Items[i].SpawnPoint);
            }
        }
        // The brief pauses the game by setting a near-zero time scale and the GamePaused state,
        // which also makes GameTimer skip its ticks; HideLevelBrief undoes both.
        if (EnableSurvivalBriefing == true)
        {
            Interface.BriefingText.text = SurvivalLevel.LevelBrief;
            Interface.LevelBrief.SetActive(true);
            Time.timeScale = 0.00001f;
            GameManager.Instance.CurrentGameState = GameState.GamePaused;
        }
    }
    /// <summary>
    /// Hides every level object, then picks currentLevel and currentPlayer from wherever the
    /// session began. Menu scenes and the loading screen take the level from GameManager; player
    /// selection also supplies the player; a direct start uses StartLevel.
    /// PrimaryPlayer.PlayerIndex is zero-based, so 1 is added to fit the one-based currentPlayer:
    /// an index of 0 gives player 1.
    /// </summary>
    void InitializeLevel()
    {
        if (Levels.Length > 0)
        {
            for (int i = 0; i < Levels.Length; i++)
            {
                Levels[i].LevelObject.SetActive(false);
            }

            SurvivalLevel.LevelObject.SetActive(false);

            switch (GameManager.Instance.SessionStartScene)
            {
                case Scenes.SplashScreen:
                case Scenes.LoadingScreen:
                case Scenes.MainMenu:
                case Scenes.LevelSelection:
                    currentLevel = GameManager.Instance.CurrentLevel;
                    if (DebugStartPlayer == true)
                    {
                        currentPlayer = StartPlayer;
                    }
                    else
                    {
                        currentPlayer = (Levels[currentLevel - 1].PrimaryPlayer.PlayerIndex + 1);
                    }
                    break;
                case Scenes.PlayerSelection:
                    currentLevel = GameManager.Instance.CurrentLevel;
                    currentPlayer = GameManager.Instance.CurrentPlayer;
                    break;
                case Scenes.GamePlay:
                    currentLevel = StartLevel;
                    if (DebugStartPlayer == true)
                    {
                        currentPlayer = StartPlayer;
                    }
                    else
                    {
                        currentPlayer = (Levels[currentLevel - 1].PrimaryPlayer.PlayerIndex + 1);
                    }
                    break;
            }
            // Writes the choice back: GameManager keeps the level, and the debug fields show what
            // was used. DebugStartPlayer is cleared so that it does not carry over.
            DebugStartPlayer = false;
            GameManager.Instance.CurrentLevel = currentLevel;
            StartLevel = currentLevel;
            StartPlayer = currentPlayer;
        }
        else
        {
            Debug.LogError("You have not defined any levels in the editor!");
        }
    }

    /// <summary>
    /// Hides each player's control group by zeroing its alpha and disabling input and raycasts.
    /// With DeactivateOnStart it also hides the player objects. SwitchControls later re-enables
    /// only the active player's controls.
    /// </summary>
    void InitializePlayers()
    {
        if (Players.Length > 0)
        {
            for (int i = 0; i < Players.Length; i++)
            {
                if (DeactivateOnStart == true)
                {
                    Players[i].PlayerObject.SetActive(false);
                }
                Players[i].PlayerControls.alpha = 0;
                Players[i].PlayerControls.interactable = false;
                Players[i].PlayerControls.blocksRaycasts = false;
            }
        }
        else if (Players.Length == 0)
        {
            Debug.LogError("No Players have been assigned in the inspector !");
        }
    }

    /// <summary>
    /// Moves the chosen player to the level's primary spawn point and activates it through
    /// SwitchPlayer. It then moves each secondary player listed for the level or survival level to
    /// its own spawn point. Secondary PlayerIndex values index Players directly from zero. An entry
    /// that repeats the primary index, or falls outside Players, is logged and skipped.
    /// </summary>
    void SpawnPlayers()
    {
        if (Players.Length > 0 && (Players.Length >= currentPlayer))
        {
            if (Levels[currentLevel - 1].PrimaryPlayer.PlayerIndex >= 0 && Levels[currentLevel - 1].PrimaryPlayer.PlayerIndex < Players.Length)
            {
                if (GameManager.Instance.CurrentGameMode.Equals(GameMode.SurvivalMode))
                {
                    SetObjectPosition(Players[currentPlayer - 1].PlayerObject, SurvivalLevel.PrimaryPlayer.SpawnPoint);
                }
                else
                {
                    
                    // On a respawn reload, triggered by LoadThisLevel, the primary spawn becomes
                    // ExtraSpawns[ExtraSpawnCount] and the counter advances. Successive reloads
                    // therefore use extra spawns 0, 1, 2 and so on.
                    if (GameManager.Instance.FirstStartCheck == true)
                    {
                        Levels[currentLevel - 1].PrimaryPlayer.SpawnPoint = Levels[currentLevel - 1].PrimaryPlayer.ExtraSpawns[GameManager.Instance.ExtraSpawnCount];
                        GameManager.Instance.ExtraSpawnCount++;
                    }
                    SetObjectPosition(Players[currentPlayer - 1].PlayerObject, Levels[currentLevel - 1].PrimaryPlayer.SpawnPoint);
                }
                // Passing true makes SwitchPlayer hide whatever MainPlayer was active before; on
                // the first call MainPlayer is still null, so nothing is hidden.
                SwitchPlayer(currentPlayer, true);
            }
            if (GameManager.Instance.CurrentGameMode.Equals(GameMode.SurvivalMode))
            {
                if (SurvivalLevel.EnableSecondaryPlayers == true)
                {
                    if (SurvivalLevel.SecondaryPlayers.Length > 0)
                    {
                        for (int i = 0; i < SurvivalLevel.SecondaryPlayers.Length; i++)
                        {
                            if (SurvivalLevel.SecondaryPlayers[i].PlayerIndex != SurvivalLevel.PrimaryPlayer.PlayerIndex)
                            {
                                if (SurvivalLevel.SecondaryPlayers[i].PlayerIndex >= 0 && SurvivalLevel.SecondaryPlayers[i].PlayerIndex < Players.Length)
                                {
                                    SetObjectPosition(Players[SurvivalLevel.SecondaryPlayers[i].PlayerIndex].PlayerObject, SurvivalLevel.SecondaryPlayers[i].SpawnPoint);
                                }
                                else
                                {
                                    Debug.LogError("Player at Index->" + SurvivalLevel.SecondaryPlayers[i].PlayerIndex + " has not been assigned in the inspector !");
                                }
                            }
                            else
                            {
                                Debug.LogError("Secondary player at Index->" + SurvivalLevel.SecondaryPlayers[i].PlayerIndex + " already specified as primary !");
                            }
                        }
                    }
                    else
                    {
                        Debug.LogWarning("You have not specified any secondary players for Level->" + currentLevel);
                    }
                }
            }
            else
            {
                if (Levels[currentLevel - 1].EnableSecondaryPlayers == true)
                {
                    if (Levels[currentLevel - 1].SecondaryPlayers.Length > 0)
                    {
                        for (int i = 0; i < Levels[currentLevel - 1].SecondaryPlayers.Length; i++)
                        {
                            if (Levels[currentLevel - 1].SecondaryPlayers[i].PlayerIndex != Levels[currentLevel - 1].PrimaryPlayer.PlayerIndex)
                            {
                                if (Levels[currentLevel - 1].SecondaryPlayers[i].PlayerIndex >= 0 && Levels[currentLevel - 1].SecondaryPlayers[i].PlayerIndex < Players.Length)
                                {
                                    SetObjectPosition(Players[Levels[currentLevel - 1].SecondaryPlayers[i].PlayerIndex].PlayerObject, Levels[currentLevel - 1].SecondaryPlayers[i].SpawnPoint);
                                }
                                else
                                {
                                    Debug.LogError("Player at Index->" + Levels[currentLevel - 1].SecondaryPlayers[i].PlayerIndex + " has not been assigned in the inspector !");
                                }
                            }
                            else
                            {
                                Debug.LogError("Secondary player at Index->" + Levels[currentLevel - 1].SecondaryPlayers[i].PlayerIndex + " already specified as primary !");
                            }
                        }
                    }
                    else
                    {
                        Debug.LogWarning("You have not specified any secondary players for Level->" + currentLevel);
                    }
                }
            }
        }
        else if (Players.Length <= currentPlayer && Players.Length != 0)
        {
            Debug.LogError("Player->" + currentPlayer + " has not been assigned in the inspector !");
        }
    }

    /// <summary>
    /// PlayerIndex is one-based; values above Players.Length are rejected with an error. The old
    /// player is handled before currentPlayer changes, because DeactivatePlayer acts on MainPlayer,
    /// which still refers to the previous object.
    /// </summary>
    public void SwitchPlayer(int PlayerIndex, bool DisableCurrentPlayer = false)
    {
        if (PlayerIndex - 1 > Players.Length - 1)
        {
            Debug.LogError("Player at index-> " + PlayerIndex + " does not exist !");
        }
        else
        {
            if (MainPlayer != null)
            {
                DeactivatePlayer(currentPlayer, DisableCurrentPlayer);
            }
            currentPlayer = PlayerIndex;
            SwitchControls();
            ActivatePlayer(PlayerIndex);
        }
    }   
    void ActivatePlayer(int PlayerIndex)
    {
        MainPlayer = Players[PlayerIndex - 1].PlayerObject;
        MainPlayer.SetActive(true);
    }
    /// <summary>
    /// Hides the object held in MainPlayer when disablePlayer is true; the index argument does not
    /// choose the object.
    /// </summary>
    void DeactivatePlayer(int PlayerIndex, bool disablePlayer)
    {
        if (disablePlayer)
        {
            MainPlayer.SetActive(false);
        }
    }
    /// <summary>
    /// Turns every control group off and then turns on the one for currentPlayer, so exactly the
    /// active player's controls take input. It also activates that player's object.
    /// </summary>
    void SwitchControls()
    {
        for (int i = 0; i < Players.Length; i++)
        {
            Players[i].PlayerControls.alpha = 0;
            Players[i].PlayerControls.interactable = false;
            Players[i].PlayerControls.blocksRaycasts = false;
        }
        Players[currentPlayer - 1].PlayerObject.SetActive(true);
        Players[currentPlayer - 1].PlayerControls.alpha = 1;
        Players[currentPlayer - 1].PlayerControls.interactable = true;
        Players[currentPlayer - 1].PlayerControls.blocksRaycasts = true;
    }
    /// <summary>
    /// Prepares the current level's objectives before activation. It hides every objective marker
    /// so that ActivateObjective can reveal them one at a time, and warns about empty instructions.
    /// It also places the level's items and logs an error when rewards are enabled but none are
    /// defined.
    /// </summary>
    void SetupCurrentLevel()
    {
        if (Levels[currentLevel - 1].Objectives.Length > 0)
        {
            for (int i = 0; i < Levels[currentLevel - 1].Objectives.Length; i++)
            {
                if (Levels[currentLevel - 1].Objectives[i].ObjectiveMarker != null)
                {
                    Levels[currentLevel - 1].Objectives[i].ObjectiveMarker.SetActive(false);
                }
                if (Levels[currentLevel - 1].Objectives[i].Instruction == String.Empty)
                {
                    Debug.LogWarning("Please write insctruction for Level->" + (currentLevel) + " Objective->" + (i + 1) + " in the inspector !");
                }
            }
        }
        else if (Levels[currentLevel - 1].Objectives.Length == 0)
        {
            Debug.LogError("No Objectives have been defined in the inspector !");
        }
        if (Levels[currentLevel - 1].Items.Length > 0)
        {
            for (int i = 0; i < Levels[currentLevel - 1].Items.Length; i++)
            {
                SetObjectPosition(Levels[currentLevel - 1].Items[i].Item, Levels[currentLevel - 1].Items[i].SpawnPoint);
            }
        }
        if (Levels[currentLevel - 1].EnableRewards == true)
        {
            if (Levels[currentLevel - 1].LevelRewards.Length == 0)
            {
                Debug.LogError("No Rewards have been defined in the inspector !");
            }
        }
    }
    /// <summary>
    /// Copies both the position and the rotation of the spawn transform, so the spawn point may be
    /// destroyed afterwards.
    /// </summary>
    void SetObjectPosition(GameObject Object, Transform Position)
    {
        Object.transform.position = Position.position;
        Object.transform.rotation = Position.rotation;
    }
    /// <summary>
    /// Keeps the chosen level object active and destroys the others. It also destroys the parent of
    /// every level's primary spawn point, including the current one, which is why SpawnPlayers must
    /// run first. It then starts the objective counters, the timer and the first objective.
    /// </summary>
    void ActivateCurrentLevel()
    {
        for (int i = 0; i < Levels.Length; i++)
        {
            if (i == (currentLevel - 1))
            {
                Levels[i].LevelObject.SetActive(true);
            }
            else
            {
                Destroy(Levels[i].LevelObject);
            }
            Destroy(Levels[i].PrimaryPlayer.SpawnPoint.transform.parent.gameObject);
        }

        
        TotalObjectives = Levels[currentLevel - 1].Objectives.Length;
        RemainingObjectives = TotalObjectives;
        CompletedObjectives = 0;
        GameManager.Instance.Objectives = TotalObjectives;
        LevelTime = Levels[currentLevel - 1].Minutes * 60 + Levels[currentLevel - 1].Seconds;
        if (Levels[currentLevel - 1].EnableTimer == true)
        {
            Interface.GameTimer.SetActive(true);
            minutes = Levels[currentLevel - 1].Minutes;
            seconds = Levels[currentLevel - 1].Seconds;
            currentTime = string.Format("{0:00}:{1:00}", minutes, seconds);
            Interface.TimerText.text = currentTime;
            InvokeRepeating("GameTimer", 0.0f, 1f);
        }
        else
        {
            Interface.GameTimer.SetActive(false);
        }
        if (Levels[currentLevel - 1].Objectives.Length > 0)
        {
            ActivateObjective();
        }
    }

    /// <summary>
    /// Walks the marker chain using ObjectiveMarkerCount. At 0 it shows the first marker and its
    /// instruction. In between, it hides the previous marker and shows the current one. When the
    /// count equals the objective total, it hides the last marker and shows no instruction. For
    /// example, with three objectives the calls show 0, then 1, then 2, and the fourth call hides
    /// marker 2.
    /// </summary>
    void ActivateObjective()
    {
        if (ObjectiveMarkerCount == 0)
        {
            if (Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount].ObjectiveMarker != null)
            {
                Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount].ObjectiveMarker.SetActive(true);
            }
            ObjectiveInstruction();
        }
        else if (ObjectiveMarkerCount == Levels[currentLevel - 1].Objectives.Length)
        {
            if (Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount - 1].ObjectiveMarker != null)
            {
                Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount - 1].ObjectiveMarker.SetActive(false);
            }
        }
        else
        {
            if (Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount - 1].ObjectiveMarker != null)
            {
                Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount - 1].ObjectiveMarker.SetActive(false);
            }
            if (Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount].ObjectiveMarker != null)
            {
                Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount].ObjectiveMarker.SetActive(true);
            }
            ObjectiveInstruction();
        }
    }

    /// <summary>
    /// Displays the instruction at ObjectiveMarkerCount and then advances the count. The brief
    /// opens only while no objective has been completed, which means on the first instruction.
    /// </summary>
    void ObjectiveInstruction()
    {
        Interface.ObjectiveText.text = Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount].Instruction;
        ObjectiveMarkerCount++;
        if (EnableBriefing && CompletedObjectives == 0)
        {
            Interface.BriefingText.text = Levels[currentLevel - 1].LevelBrief;
            Interface.LevelBrief.SetActive(true);
            Time.timeScale = 0.00001f;
            GameManager.Instance.CurrentGameState = GameState.GamePaused;
        }
    }
    /// <summary>
    /// One tick per scaled second, skipped while paused or lost. LevelTime is decremented and shown
    /// as mm:ss; for example 75 shows as 01:15. Between 15 and 1 the text turns red and a countdown
    /// sound plays each tick. When the time reaches 0 with objectives left, level mode reports a
    /// loss with reason 0, while survival mode reports an objective completion instead.
    /// </summary>
    void GameTimer()
    {
        if (!GameManager.Instance.CurrentGameState.Equals(GameState.GamePaused) && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
        {
            if (LevelTime >= 0 && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose) && GameManager.Instance.Objectives > 0)
            {
                LevelTime--;
            }
            minutes = LevelTime / 60;
            seconds = LevelTime % 60;
            currentTime = string.Format("{0:00}:{1:00}", minutes, seconds);
            Interface.TimerText.text = currentTime;
            if (LevelTime <= 15 && LevelTime > 0)
            {
                Interface.TimerText.color = Color.red;
                if (GameManager.Instance.IsSFXControllerAvailable())
                {
                    GDK_SFXController.Instance.PlaySingleSFX(SoundType.CountDown);
                }
            }
            else if (LevelTime == 0 && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose) && GameManager.Instance.Objectives > 0)
            {
                switch (GameManager.Instance.CurrentGameMode)
                {
                    case GameMode.LevelMode:
                        GameManager.Instance.GameLoose(0);
                        break;
                    case GameMode.SurvivalMode:
                        GameManager.Instance.ObjectiveComplete();
                        break;
                }

            }
        }
    }
    /// <summary>
    /// Handles the outcome of an objective or a loss. The completion callback of the objective at
    /// index CompletedObjectives runs before that count advances. The branch then depends on
    /// GameManager's state and its remaining objective count: a loss shows the reason and ends the
    /// level. If objectives remain, the next marker is shown. At zero, the last marker is hidden,
    /// rewards are paid and the level ends as a win. ReasonIndex is used only on a loss.
    /// </summary>
    public void CheckLevelStatus(int ReasonIndex)
    {
        if (CompletedObjectives != TotalObjectives)
        {
            Objective objective = IsSurvivalMode() ? SurvivalLevel.Objectives[CompletedObjectives] : Levels[currentLevel - 1].Objectives[CompletedObjectives];
            if (objective.OnObjectiveComplete != null)
            {
                objective.OnObjectiveComplete.Invoke();
            }
            CompletedObjectives++;
        }
        if (GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
        {
            if (EnableReason)
            {
                SetGameOverReason(ReasonIndex);
            }
            if (GameManager.Instance.IsSFXControllerAvailable())
            {
                GDK_SFXController.Instance.StopMusicLoop();
                GDK_SFXController.Instance.PlaySingleSFX(SoundType.LevelFailed);
            }
            StartCoroutine(LevelStatusVerified());

        }
        else if (GameManager.Instance.Objectives > 0 && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
        {
            RemainingObjectives = GameManager.Instance.Objectives;
            if (Levels[currentLevel - 1].Objectives.Length != 0)
            {
                ActivateObjective();
            }
            else
            {
                Debug.LogWarning("No Objectives have been defined in the inspector !");
            }
        }
        else if (GameManager.Instance.Objectives == 0 && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
        {
            RemainingObjectives = GameManager.Instance.Objectives;
            if (Levels[currentLevel - 1].Objectives.Length != 0)
            {
                ActivateObjective();
            }
            else
            {
                Debug.LogWarning("No Objectives have been defined in the inspector !");
            }
            // Rewards are added to SaveData here, before LevelStatusVerified calls UpdateLevel, so
            // the save made there already includes them.
            if (Levels[currentLevel - 1].EnableRewards == true)
            {
                GiveRewards();
            }
            if (GameManager.Instance.IsSFXControllerAvailable())
            {
                GDK_SFXController.Instance.StopMusicLoop();
                GDK_SFXController.Instance.PlaySingleSFX(SoundType.LevelComplete);
            }
            StartCoroutine(LevelStatusVerified());
        }
    }

    /// <summary>
    /// Ends the level. CancelInvoke stops the repeating GameTimer first. On a loss it waits
    /// GameLooseDelay and shows the failure panel. On a win it saves progress and then waits
    /// GameWinDelay; it shows the game-complete panel on the last playable level and the
    /// level-complete panel otherwise. The reward panel is then set by mode; survival mode always
    /// shows the game-complete panel. Half a second later time is nearly frozen and an ad is
    /// requested.
    /// </summary>
    IEnumerator LevelStatusVerified()
    {
        CancelInvoke();
        if (GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
        {
            yield return new WaitForSeconds(GameLooseDelay);
            Interface.LevelFailed.SetActive(true);
             AdsManager.LevelFailedEvent(currentLevel);
        }
        else
        {
            UpdateLevel();

            yield return new WaitForSeconds(GameWinDelay);
            if (currentLevel == PlayableLevels)
            {
                Interface.GameComplete.SetActive(true);
            }
            else
            {
                Interface.LevelComplete.SetActive(true);
            }

           AdsManager.LevelCompletedEvent(currentLevel);

        }
        if (GameManager.Instance.CurrentGameMode.Equals(GameMode.LevelMode))
        {
            if (Levels[currentLevel - 1].EnableRewards == true && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
            {
                Interface.RewardsPanel.SetActive(true);
            }
            else
            {
                Interface.RewardsPanel.SetActive(false);
            }
        }
        else if (GameManager.Instance.CurrentGameMode.Equals(GameMode.SurvivalMode))
        {
            Interface.GameComplete.SetActive(true);
            Interface.LevelComplete.SetActive(false);
            if (SurvivalLevel.EnableRewards == true)
            {
                Interface.RewardsPanel.SetActive(true);
            }
            else
            {
                Interface.RewardsPanel.SetActive(false);
            }
        }
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 0.001f;
        AdsManager.ShowAdvertisement(SequenceID, CurrentScene.ToString());
    }
    /// <summary>
    /// Fills one reward text per configured reward, so RewardsText must have at least as many
    /// entries as LevelRewards. Each amount is computed from the time left and credited through
    /// SaveRewards.
    /// </summary>
    void GiveRewards()
    {
        if (Levels[currentLevel - 1].LevelRewards.Length > 0)
        {
            for (int i = 0; i < Levels[currentLevel - 1].LevelRewards.Length; i++)
            {
                Rewardamount = CalculateRewardAmount(i);
                Interface.RewardsText[i].text = Rewardamount.ToString();
                SaveRewards(Levels[currentLevel - 1].LevelRewards[i].RewardType, Rewardamount);
                Debug.Log("Reward # " + i + "-> " + Rewardamount + " " + Levels[currentLevel - 1].LevelRewards[i].RewardType.ToString());
            }
        }
        else
        {
            Debug.LogError("No rewards have been defined in the inspector !");
        }
    }
    /// <summary>
    /// Converts the time left into a percentage of the level's full time, e.g. 90 of 120 seconds
    /// gives 75. The value is truncated to an int and compared with each condition's inclusive
    /// MinMaxTime range. Because later matches overwrite earlier ones, the last matching condition
    /// wins, and the result is 0 if none match.
    /// </summary>
    int CalculateRewardAmount(int index)
    {
        reward = 0;
        TimePerct = LevelTime / (float)(Levels[currentLevel - 1].Minutes * 60 + Levels[currentLevel - 1].Seconds) * 100;
        for (int i = 0; i < Levels[currentLevel - 1].LevelRewards[index].RewardConditions.Length; i++)
        {
            if (((int)TimePerct >= Levels[currentLevel - 1].LevelRewards[index].RewardConditions[i].MinMaxTime.x) && ((int)TimePerct <= Levels[currentLevel - 1].LevelRewards[index].RewardConditions[i].MinMaxTime.y))
            {
                reward = Levels[currentLevel - 1].LevelRewards[index].RewardConditions[i].RewardAmount;
            }
        }
        return reward;
    }

    /// <summary>
    /// Shows the icon and text of the chosen reason; an index at or past the end of Reasons logs an
    /// error and shows nothing.
    /// </summary>
    void SetGameOverReason(int reasonIndex)
    {
        if (Reasons.Length > 0 && reasonIndex < Reasons.Length)
        {
            Interface.ReasonIcon.sprite = Reasons[reasonIndex].Icon;
            Interface.ReasonText.text = Reasons[reasonIndex].Reason;
            Interface.ReasonPanel.SetActive(true);
        }
        else
        {
            Debug.LogError("Game over reason for index " + reasonIndex + " does not exist !");
        }
    }
    /// <summary>
    /// Unlocks the next level only when the finished level is the highest one unlocked. With a
    /// saved Level of 3, finishing level 3 raises it to 4, while replaying level 2 leaves it at 3.
    /// Progress is saved in both cases.
    /// </summary>
    void UpdateLevel()
    {
        if ((currentLevel) == SaveData.Instance.Level)
        {
            SaveData.Instance.Level++;
        }
        GDK_SaveLoad.SaveProgress();
    }
    /// <summary>
    /// Any mode other than LevelMode counts as survival.
    /// </summary>
    bool IsSurvivalMode()
    {
        if (GameManager.Instance.CurrentGameMode.Equals(GameMode.LevelMode))
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Pausing and resuming here and in PauseGame, ResumeGame and HideLevelBrief pair the
    /// GamePaused or GameResumed state with the time scale. GameTimer checks the state, so both
    /// must change together.
    /// </summary>
    public void OpenSettings()
    {
        ButtonPressedSFX();
        GameManager.Instance.CurrentGameState = GameState.GamePaused;
        Interface.SettingsScreen.SetActive(true);
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PauseMusicLoop();
        }
        Time.timeScale = 0.00001f;
    }
    public void CloseSettings()
    {
        Time.timeScale = 1;
        ButtonPressedSFX();
        GameManager.Instance.CurrentGameState = GameState.GameResumed;
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.ResumMusicLoop();
        }
        Interface.SettingsScreen.SetActive(false);
    }
    /// <summary>
    /// Also requests an ad; ResumeGame hides the banner again.
    /// </summary>
    public void PauseGame()
    {
        ButtonPressedSFX();
        AdsManager.ShowAdvertisement(SequenceID, CurrentScene.ToString());
        GameManager.Instance.CurrentGameState = GameState.GamePaused;
        Interface.PauseScreen.SetActive(true);
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PauseMusicLoop();
        }
        Time.timeScale = 0.00001f;
    }
    public void ResumeGame()
    {
        Time.timeScale = 1;
        ButtonPressedSFX();
        AdsManager.HideBanner();
        GameManager.Instance.CurrentGameState = GameState.GameResumed;
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.ResumMusicLoop();
        }
        Interface.PauseScreen.SetActive(false);
    }
    public void HideLevelBrief()
    {
        Time.timeScale = 1;
        ButtonPressedSFX();
        GameManager.Instance.CurrentGameState = GameState.GameResumed;
        Interface.LevelBrief.SetActive(false);
    }
    /// <summary>
    /// Reloads this scene, either through the loading screen by naming it as the next scene or
    /// directly by the active scene name. Running coroutines are stopped so that a pending
    /// LevelStatusVerified cannot show panels during the fade.
    /// </summary>
    public void LoadCurrentLevel()
    {
        if (!StartLoadNextScene)
        {
            StopAllCoroutines();
            Time.timeScale = 1;
            ButtonPressedSFX();
            StartLoadNextScene = true;

            if (EnableLoadingScreen == true)
            {
                GameManager.Instance.NextSceneToLoad = CurrentScene;
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
            }
            else
            {
             
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(SceneManager.GetActiveScene().name).FadeOut(FadeDuration);
            }
        }

        // The respawn counters are reset outside the load guard, so every call clears them. The
        // next scene then starts fresh rather than at an extra spawn.
        GameManager.Instance.ExtraSpawnCount = 0;
        GameManager.Instance.FirstStartCheck = false;
    }
    /// <summary>
    /// Marks the session as coming from the loading screen, so the next Start takes the level from
    /// GameManager.CurrentLevel rather than StartLevel. In level mode it advances to the next level
    /// unless this was the last playable one, in which case it returns to PreviousScene. Survival
    /// mode always returns to PreviousScene.
    /// </summary>
    public void LoadNextLevel()
    {
        if (!StartLoadNextScene)
        {
            StopAllCoroutines();
            Time.timeScale = 1;
            ButtonPressedSFX();
            StartLoadNextScene = true;
            GameManager.Instance.SessionStartScene = Scenes.LoadingScreen;
            switch (GameManager.Instance.CurrentGameMode)
            {
                case GameMode.LevelMode:
                    if (currentLevel != PlayableLevels)
                    {
                        GameManager.Instance.CurrentLevel++;
                        if (EnableLoadingScreen == true)
                        {
                            GameManager.Instance.NextSceneToLoad = NextScene;
                            Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
                        }
                        else
                        {
                            Fader.Instance.FadeIn(FadeDuration).LoadLevel(NextScene.ToString()).FadeOut(FadeDuration);
                        }
                    }
                    else
                    {
                        if (EnableLoadingScreen == true)
                        {
                            GameManager.Instance.NextSceneToLoad = PreviousScene;
                            Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
                        }
                        else
                        {
                            Fader.Instance.FadeIn(FadeDuration).LoadLevel(PreviousScene.ToString()).FadeOut(FadeDuration);
                        }
                    }
                    break;
                case GameMode.SurvivalMode:
                    if (EnableLoadingScreen == true)
                    {
                        GameManager.Instance.NextSceneToLoad = PreviousScene;
                        Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
                    }
                    else
                    {
                        Fader.Instance.FadeIn(FadeDuration).LoadLevel(PreviousScene.ToString()).FadeOut(FadeDuration);
                    }
                    break;
            }
        }

        GameManager.Instance.ExtraSpawnCount = 0;
        GameManager.Instance.FirstStartCheck = false;

    }
    /// <summary>
    /// Leaves for PreviousScene with the same guard, time-scale restore and loading-screen choice
    /// as the other load methods.
    /// </summary>
    public void LoadPreviousLevel()
    {
        if (!StartLoadNextScene)
        {
            StopAllCoroutines();
            Time.timeScale = 1;
            ButtonPressedSFX();
            StartLoadNextScene = true;
            if (EnableLoadingScreen == true)
            {
                GameManager.Instance.NextSceneToLoad = PreviousScene;
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
            }
            else
            {
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(PreviousScene.ToString()).FadeOut(FadeDuration);
            }
        }
        GameManager.Instance.ExtraSpawnCount = 0;
        GameManager.Instance.FirstStartCheck = false;
    }
    void ButtonPressedSFX()
    {
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
        }
    }

    /// <summary>
    /// Only coin rewards are credited; every other currency type leaves SaveData unchanged.
    /// </summary>
    void SaveRewards(CurrencyTypes RewardType, int rewardAmount)
    {
        switch (RewardType)
        {
            case CurrencyTypes.Coin:
                SaveData.Instance.Coins += rewardAmount;
                break;
        }
    }
    /// <summary>
    /// Respawn reload. While unused extra spawns remain, it sets FirstStartCheck and reloads the
    /// scene, so SpawnPlayers uses the next extra spawn. Once ExtraSpawnCount equals the number of
    /// extra spawns, it resets the counters and reports an objective completion instead. For
    /// example, with two extra spawns the third call completes the objective.
    /// </summary>
    public void LoadThisLevel()
    {
        if (Levels[currentLevel - 1].PrimaryPlayer.ExtraSpawns.Length.Equals(GameManager.Instance.ExtraSpawnCount))
        {
            GameManager.Instance.ExtraSpawnCount = 0;
            GameManager.Instance.FirstStartCheck = false;
            GameManager.Instance.ObjectiveComplete();
        }
        else
        {
            if (!StartLoadNextScene)
            {
                GameManager.Instance.FirstStartCheck = true;
                StopAllCoroutines();
                Time.timeScale = 1;
                ButtonPressedSFX();
                StartLoadNextScene = true;

                Fader.Instance.FadeIn(FadeDuration).LoadLevel(SceneManager.GetActiveScene().name).FadeOut(FadeDuration);
            }
        }
    }

    /// <summary>
    /// Moves the tutorial page by value, e.g. +1 or -1, and shows the demo at the new counter. The
    /// left button appears from page 1 onward and is hidden again at page 0; the right button is
    /// shown at page 3 and hidden at page 4. Counter values outside 0 to 4 change no buttons or
    /// pages.
    /// </summary>
    public void TutorialView(int value )
    {
        TutorialCounter += value;
        if(TutorialCounter == 0)
        {
            LeftButton.SetActive(false);
            TutorialHandle(TutorialCounter);
        }
       else if(TutorialCounter == 1)
        {
            LeftButton.SetActive(true);
            TutorialHandle(TutorialCounter);
        }
        else if (TutorialCounter == 2)
        {
            TutorialHandle(TutorialCounter);
        }
        else if (TutorialCounter == 3)
        {
            RightButton.SetActive(true);
            TutorialHandle(TutorialCounter);
        }
        else if (TutorialCounter == 4)
        {
            RightButton.SetActive(false);
            TutorialHandle(TutorialCounter);
        }
    }
    /// <summary>
    /// Activates only the demo whose index matches, hiding all others; a value past the end of Demo
    /// hides every one.
    /// </summary>
    private void TutorialHandle(int Value)
    {
        for (int i = 0; i < Demo.Length; i++)
        {
            if(i == Value)
            {
                Demo[i].SetActive(true);
            }
            else
            {
                Demo[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Reopens the brief panel without pausing time or changing the game state.
    /// </summary>
    public void ShowTutorial()
    {
        ButtonPressedSFX();
        Interface.LevelBrief.SetActive(true);
    }
}
