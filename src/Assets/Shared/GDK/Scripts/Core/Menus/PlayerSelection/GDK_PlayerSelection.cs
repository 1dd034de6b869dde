using UnityEngine;
using UnityEngine.UI;
using BrireLio.EasyMonetizer;
using Sirenix.OdinInspector;
using VoxelBusters.NativePlugins.UI;

/// <summary>
/// Player selection scene. It shows one player at a time with attribute bars and applies lock rules
/// per purchase type. It also sells players for coins or in-app purchases and loads the next scene
/// with the chosen player.
/// </summary>
public class GDK_PlayerSelection : MonoBehaviour
{
    [VerticalGroup("PlayerSelection", PaddingTop =5)]
    [BoxGroup("PlayerSelection/Scene Settings")]
    [SerializeField]
    private Scenes PreviousScene;
    /// <summary>
    /// Next scene to be loaded when continued.
    /// </summary>
    [BoxGroup("PlayerSelection/Scene Settings")]
    [SerializeField]
    private Scenes NextScene;
    /// <summary>
    /// Enable/disable load next scene through Loading Screen.
    /// </summary>
    [BoxGroup("PlayerSelection/Scene Settings")]
    [SerializeField]
    private bool EnableLoadingScreen;
    [VerticalGroup("UI", PaddingTop =5)]
    [FoldoutGroup("UI/UI References")]
    [SerializeField]
    private Selection_UI SelectionUI;
    /// <summary>
    /// Array order defines player indices. It matches the SaveData.isPlayerUnlocked entries, index
    /// 0 starts unlocked, and GameManager.CurrentPlayer receives index + 1. Reordering changes
    /// which saved unlocks belong to which player.
    /// </summary>
    [VerticalGroup("Attributes", PaddingTop =5)]
    [FoldoutGroup("Attributes/Player Attributes", true)]
    [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false, ListElementLabelName = "GetPlayerName", ShowPaging = true, NumberOfItemsPerPage = 10)]
    [SerializeField]
    private PlayerAttributes[] Players;
    /// <summary>
    /// Enable locking of players.
    /// </summary>
    private bool LockPlayers;
    /// <summary>
    /// Enable/Disable Ads in this scene
    /// </summary>
    private bool EnableAd;
    /// <summary>
    /// Different Ad type for different scenes
    /// </summary>
    private AdTypes AdType;
    /// <summary>
    /// Sequence ID from 0 to 19.
    /// </summary>
    private int SequenceID;
    /// <summary>
    /// Track current player in player array.
    /// </summary>
    private int currentPlayer;

    /// <summary>
    /// Set by the first Next or Back press and never cleared here, so later presses do nothing.
    /// </summary>
    private bool StartLoadNextScene;
    private Scenes CurrentScene;
    /// <summary>
    /// Shown only for a locked player priced in coins.
    /// </summary>
    public GameObject LockCanvas;
    public GameObject WeaponsUnlockButton,RewardedVideoButton;

    /// <summary>
    /// Next Scene Loade fade duration.
    /// </summary>
    private float FadeDuration = 0.5f;
    /// <summary>
    /// Make sure when object is awakened, initialize the game.
    /// </summary>
    void Awake()
    {
        // Initialize the game first.
        GameManager.Instance.InitializeGame();
        // Initialize the ads according to the scene.
        InitializeAds();
    }

    /// <summary>
    /// Subscribe to OnRewardedVideoCompleted.
    /// </summary>
    void OnEnable()
    {
        // The event is reached through the type, so the handler must be removed in OnDisable.
        // Otherwise a disabled or destroyed screen would keep adding coins.
        EasyMonetizer.OnRewardedVideoCompleted += RewardedVideoCompleted;
    }

    /// <summary>
    /// Un-Subscribe to OnRewardedVideoCompleted.
    /// </summary>
    void OnDisable()
    {
        EasyMonetizer.OnRewardedVideoCompleted -= RewardedVideoCompleted;
    }

    /// <summary>
    ///  Configure the player selection scene.
    /// </summary>
    void Start()
    {
        // Order matters here. InitializeScene sets LockPlayers and FadeDuration. InitializePlayers
        // pads SaveData.isPlayerUnlocked to one entry per player, with only the first unlocked on
        // a fresh save. GetPlayerInfo and IsPlayerUnlocked read all of these afterwards.
        InitializeScene();
        // Configure the player selection scene.
        InitializePlayers();
        // Set the content.
        GetPlayerInfo();
        // Play the backgroud music.
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlayMusicLoop(SoundType.MenusMusic);
        }
        // Initialize the ads for the scene.
        AdsManager.SceneLoadEvent(CurrentScene.ToString());

        // Shown only while AllPlayersUnlock is still true. PlayerPurchased sets it to false.
        if (!SaveData.Instance.AllPlayersUnlock)
        {
            WeaponsUnlockButton.SetActive(false);
        }

        // Checked once when the scene starts. Placement 0 is the same one WatchVideo shows.
        if (EasyMonetizer.Instance.IsRewardedVideoAvailable(0))
        {
            RewardedVideoButton.SetActive(true);
        }

        else
        {
            RewardedVideoButton.SetActive(false);
        }


    }

    #region Ads

    /// <summary>
    /// Initialize the ad system for the scene.
    /// </summary>
    private void InitializeAds()
    {
        // Set the current scene.
        CurrentScene = Scenes.PlayerSelection;
        // Get the ad type for scenes.
        AdType = GDKSettings.GetCurrentSceneAdType(CurrentScene);
        // Get the ad sequence ID for the current scene.
        SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
        // Check if ads can be shown in current scene.
        EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);
        // Show ads for the scene.
        AdsManager.ShowAds(SequenceID,EnableAd,AdType,CurrentScene);
    }

    #endregion

    #region Player Selection Configuration

    /// <summary>
    ///  Configure the player selection.
    /// </summary>
    private void InitializePlayers()
    {
        // Set the max player count from script into general settings.
        GDKSettings.SetTotalPlayers(Players.Length);

        // Check if unlocable array is empty.
        if (SaveData.Instance.isPlayerUnlocked.Count == 0)
        {
            // Atherwise lock all players.
            for (int i = 0; i < Players.Length; i++)
            {
                // Check if first player in array, unlock him.
                if (i == 0)
                {
                    // Unlock first player.
                    SaveData.Instance.isPlayerUnlocked.Add(true);
                }
                else
                {
                    // Atherwise lock all remaining players.
                    SaveData.Instance.isPlayerUnlocked.Add(false);
                }
            }
        }
        // Atherwise check if total level Boolean array is lesser than total players.
        else if(SaveData.Instance.isPlayerUnlocked.Count < Players.Length)
        {
            // Fill the total levels array.
            for (int i = 0; i < Players.Length; i++)
            {
                // Ignore existing entries.
                if (i > SaveData.Instance.isPlayerUnlocked.Count - 1)
                {
                    // Atherwise lock all remaining levels.
                    SaveData.Instance.isPlayerUnlocked.Add(false);
                }
            }
        }
        // Saved the progress.
        GDK_SaveLoad.SaveProgress();
    }

    #endregion

    /// <summary>
    /// Initialize the player selection scene.
    /// </summary>
    private void InitializeScene()
    {
        // Update coins amount.
        UpdateCoinsAmount();
        // Set the fade duration.
        FadeDuration = GDKSettings.GetFadeDuration();
        // Enable player locking.
        LockPlayers = GDKSettings.GetPlayerLockStatus();
    }

    /// <summary>
    /// Gather the player information from players array depending on index.
    /// </summary>
    private void GetPlayerInfo()
    {
        // Go through each player in array.
        for (int i = 0; i < Players.Length; i++)
        {
            // Compare each player array with current player index.
            if(i == currentPlayer)
            {
                // Atherwise show the player.
                Players[i].PlayerObject.SetActive(true);
                // Show the player name.
                SelectionUI.PlayerName.text = Players[i].PlayerName;
            }
            // Otherwise check if player index is not equal to current player index.
            else if(i != currentPlayer)
            {
                // Hide remaining player game objects.
                Players[i].PlayerObject.SetActive(false);
            }
        }

        // Check if UI fill bar array is not equal to the player attribute array.
        if(SelectionUI.AtrributeFillBars.Length != Players[currentPlayer].Attributes.Length)
        {
            // Player numbers in the message are 1-based. When the counts differ, no fill bar is
            // updated for this player.
            Debug.LogError("Quanitity of UI attribute fillbars and Player # " + (currentPlayer + 1) + " atrributes do not match !");
        }
        // Otherwise.
        else
        {
            // Load attributes from percentage array set in editor.
            for (int i = 0; i < SelectionUI.AtrributeFillBars.Length; i++)
            {
                // Check there are no index errors in array.
                if(i <= Players[currentPlayer].Attributes.Length)
                {
                    // Show respective attribute percentage in fill bar.
                    SelectionUI.AtrributeFillBars[i].fillAmount = Players[currentPlayer].Attributes[i] / 100f;
                }
            }
        }

        // Check if player locking is not enabled.
        if(!LockPlayers)
        {
            // Hide the information canvas since no lock.
            SelectionUI.PlayerInfoObject.SetActive(false);

            // Disable the continue button.
            SelectionUI.PurchaseButton.gameObject.SetActive(false);

            // Disable lock officons of the player.
            LockCanvas.SetActive(false);

            // With locking off, every player is playable whatever its purchase type.
            SelectionUI.PlayLevel.interactable = true;
        }
        // Otherwise if locking is enabled.
        else if(LockPlayers)
        {
            // Check if current player is unlocked.
            if(IsPlayerUnlocked())
            {
                // Atherwise hide the information canvas.
                SelectionUI.PlayerInfoObject.SetActive(false);

                // Disable the continue button.
                SelectionUI.PurchaseButton.gameObject.SetActive(false);

                // Disable lock officons of the player.
                LockCanvas.SetActive(false);

                SelectionUI.PlayLevel.interactable = true;
            }
            // Check if this player is locked.
            else if(!IsPlayerUnlocked())
            {
                // Show information canvas.
                SelectionUI.PlayerInfoObject.SetActive(true);

                // Set the lock info text.
                SelectionUI.PlayerInfoText.text = Players[currentPlayer].PlayerInfo;

                // A locked player cannot be played, but the selection buttons still work so other
                // players can be viewed.
                SelectionUI.PlayLevel.interactable = false;

                // Check the type of purchase for the player.
                switch(Players[currentPlayer].PurchaseType)
                {
                    // Level-based players cannot be bought; only the info text states the
                    // requirement.
                    case ItemPurchaseTypes.LevelBased:
                        // Disable the purchase button.
                        SelectionUI.PurchaseButton.gameObject.SetActive(false);
                        // Disable lock officons of the player.
                        LockCanvas.SetActive(false);
                        break;
                    case ItemPurchaseTypes.VirtualItem:
                        // Show purchase button.
                        SelectionUI.PurchaseButton.gameObject.SetActive(true);
                        // Enable lock officons of the player.
                        LockCanvas.SetActive(true);
                        // Set the price amount.
                        SelectionUI.PurchaseAmount.text = Players[currentPlayer].VirtualItemPrice.ToString();
                        break;
                    // The real-currency price is printed with float.ToString, so its format
                    // follows the current culture.
                    case ItemPurchaseTypes.CurrencyItem:
                        // Show purchase button.
                        SelectionUI.PurchaseButton.gameObject.SetActive(true);
                        // Disable lock officons of the player.
                        LockCanvas.SetActive(false);
                        // Set the price amount.
                        SelectionUI.PurchaseAmount.text = Players[currentPlayer].CurrencyItemPrice.ToString();
                        break;
                }
            }
        }

        // Set the buttons state.
        SetSelectionButtonsState();
    }

    /// <summary>
    /// Check if player is unlocked or not.
    /// </summary>
    private bool IsPlayerUnlocked()
    {
        // Check the selected purchase type.
        switch(Players[currentPlayer].PurchaseType)
        {
            // Players with no purchase type are always playable.
            case ItemPurchaseTypes.None:
                return true;
            // Level-based unlocks are never stored; they are recalculated from SaveData.Level each
            // time. With LevelRequired 5, reaching level 5 unlocks the player.
            case ItemPurchaseTypes.LevelBased:
                // Check if enough levels are unlocked then unlock the player.
                if(SaveData.Instance.Level >= Players[currentPlayer].LevelRequired)
                {
                    return true;
                }
                // Atherwise return false.
                return false;
            // Indexes isPlayerUnlocked by player position, which relies on InitializePlayers
            // having added an entry for every player.
            case ItemPurchaseTypes.VirtualItem:
                return SaveData.Instance.isPlayerUnlocked[currentPlayer];
            case ItemPurchaseTypes.CurrencyItem:
                return SaveData.Instance.isPlayerUnlocked[currentPlayer];
        }
        // Final case return true.
        return true;
    }

    /// <summary>
    /// Set the selection buttons state - Previous/Next.
    /// </summary>
    private void SetSelectionButtonsState()
    {
        // Check if its the first player.
        if(currentPlayer == 0)
        {
            // Disable the previous player button.
            SelectionUI.PreviousPlayer.interactable = false;
            // Enable the next player button, if there is a next player.
            SelectionUI.NextPlayer.interactable = Players.Length > 1;
        }
        // Check if its the last player.
        else if(currentPlayer == Players.Length - 1)
        {
            // Enable the previous player button.
            SelectionUI.PreviousPlayer.interactable = true;
            // Disable the next player button.
            SelectionUI.NextPlayer.interactable = false;
        }
        // If not first or last player.
        else
        {
            // Enable the previous player button.
            SelectionUI.PreviousPlayer.interactable = true;
            // Enable the next player button.
            SelectionUI.NextPlayer.interactable = true;
        }
    }

    #region Buttons

    /// <summary>
    /// Purchase button press on this scene.
    /// </summary>
    public void PurchasePlayer()
    {
        // Other purchase types change nothing, but progress is still saved and the panel
        // refreshed.
        switch(Players[currentPlayer].PurchaseType)
        {
            // Coins and the unlock flag change in memory here and are written by SaveProgress
            // after the switch. For example, 1500 coins and a price of 1000 leave 500.
            case ItemPurchaseTypes.VirtualItem:
                // Check if current player has enough amount of coins.
                if(SaveData.Instance.Coins >= Players[currentPlayer].VirtualItemPrice)
                {
                    // Deduct the amount from total player coins to unlock a new player.
                    SaveData.Instance.Coins -= Players[currentPlayer].VirtualItemPrice;
                    // Persist the unlock player state.
                    SaveData.Instance.isPlayerUnlocked[currentPlayer] = true;
                    // Play purchased sfx.
                    if (GameManager.Instance.IsSFXControllerAvailable())
                    {
                        GDK_SFXController.Instance.PlaySingleSFX(SoundType.VirtualItemPurchased);
                    }
                    // Player unlocked notifaction.
                    NPBinding.UI.ShowAlertDialogWithSingleButton("Player Unlocked", " You have unlocked "+ Players[currentPlayer].PlayerName + ".","Ok");
                }
                else
                {
                    // Insufficiant amount of coins were found.
                    NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase Failed", " You need "+ Players[currentPlayer].VirtualItemPrice.ToString() + " coins to buy this item.","Ok");
                }
                break;
            // Only starts the in-app purchase. The unlock flag is not set here, so the refresh
            // below still shows the player as locked.
            case ItemPurchaseTypes.CurrencyItem:
                // Handle in-app purchases.
                GDK_InAppController.Instance.BuyInAppProduct(Players[currentPlayer].CurrencyItemIndex);
                break;
        }
        // Save player in-app prefs.
        GDK_SaveLoad.SaveProgress();
        // Update the coins amount.
        UpdateCoinsAmount();
        // Update player GUI content.
        GetPlayerInfo();
    }

    /// <summary>
    /// Enable players after in-app purchase.
    /// </summary>
    public void PlayerPurchased()
    {
        // Disable locked players.
        SaveData.Instance.AllPlayersUnlock = false;
        // Save the locked in SaveData.
        GDK_SaveLoad.SaveProgress();
        // Also disable it in this scene.
        LockPlayers = SaveData.Instance.AllPlayersUnlock;
        // Update the GUI content.
        GetPlayerInfo();
        // Matches the Start check, which hides this button once AllPlayersUnlock is false.
        WeaponsUnlockButton.SetActive(false);
    }

    /// <summary>
    /// Update the coins amount after every purchase.
    /// </summary>
    private void UpdateCoinsAmount()
    {
        SelectionUI.CoinsAmount.text = SaveData.Instance.Coins.ToString();
    }

    /// <summary>
    /// Get information about previous player.
    /// </summary>
    public void SelectPrevious()
    {
        // Play button sfx.
        ButtonPressed();
        // Decrement player count to get previous player.
        currentPlayer--;
        // Refresh panel content.
        GetPlayerInfo();
    }

    /// <summary>
    /// Get information about next player.
    /// </summary>
    public void SelectNext()
    {
        // Play button sfx.
        ButtonPressed();
        // Increment player count to get next player.
        currentPlayer++;
        // Refresh panel content.
        GetPlayerInfo();
    }

    /// <summary>
    /// Continue - Player Selection.
    /// </summary>
    public void NextButton()
    {
        // Check if button is clicked.
        if(!StartLoadNextScene)
        {
            // Play button click sfx.
            ButtonPressed();
            // Set the load next scene variable.
            StartLoadNextScene = true;
            // Store current player.
            GameManager.Instance.CurrentPlayer = currentPlayer + 1;
            // Set the session starting scene.
            GameManager.Instance.SessionStartScene = CurrentScene;
            // With the loading screen on, LoadingScreen is loaded and NextScene is handed over
            // through GameManager.NextSceneToLoad.
            if (EnableLoadingScreen)
            {
                // Assign the level to be loaded.
                GameManager.Instance.NextSceneToLoad = NextScene;
                // Gradually fade in the screen.
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
            }
            else
            {
                // Gradually fade in the screen then load level.
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(NextScene.ToString()).FadeOut(FadeDuration);
            }
        }
    }

    /// <summary>
    /// Button click sfx.
    /// </summary>
    private void ButtonPressed()
    {
        // Check if sfx controller exists.
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            // Play button pressed sfx.
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
        }
    }

    /// <summary>
    /// Back - Player Selection
    /// </summary>
    public void BackButton()
    {
        // Check if button is clicked.
        if(!StartLoadNextScene)
        {
            // Play button click sfx.
            ButtonPressed();
            // Set the load next scene variable.
            StartLoadNextScene = true;
            // Load previous scene.
            LoadPreviousScene();
        }
    }

    /// <summary>
    /// Load the previous scene
    /// </summary>
    void LoadPreviousScene()
    {
        // Back goes to PreviousScene only in LevelMode; any other game mode returns to MainMenu.
        if(GameManager.Instance.CurrentGameMode.Equals(GameMode.LevelMode))
        {
            // Gradually fade in the screen then load level.
            Fader.Instance.FadeIn(FadeDuration).LoadLevel(PreviousScene.ToString()).FadeOut(FadeDuration);
        }
        else
        {
            // Gradually fade in the screen then load level.
            Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.MainMenu.ToString()).FadeOut(FadeDuration);
        }
    }

    /// <summary>
    /// Unlock all the weapons in game.
    /// </summary>
    public void BuyAllWeapons()
    {
        // Play button clicked sfx.
        ButtonPressed();
        // Purchase an in-app from store meta.
        GDK_InAppController.Instance.BuyInAppProduct(2);
    }

    /// <summary>
    /// Watch Video to get more coins - Rewarded Video
    /// </summary>
    public void WatchVideo()
    {
        // On completion, RewardedVideoCompleted adds 100 coins and saves.
        EasyMonetizer.Instance.ShowRewardedVideoAd(0);
    }

    /// <summary>
    /// Callback when rewarded video is sucessfully watched.
    /// </summary>
    void RewardedVideoCompleted()
    {
        // Get more coins.
        SaveData.Instance.Coins += 100;
        // Update coins amount to UI.
        UpdateCoinsAmount();
        // Save the progress.
        GDK_SaveLoad.SaveProgress();
    }
    #endregion

    /// <summary>
    /// AtrributeFillBars must have as many entries as each player's Attributes array, or that
    /// player's bars keep their old values. Each bar shows the attribute divided by 100, so 75
    /// fills 0.75.
    /// </summary>
    [System.Serializable]
    public class Selection_UI
    {
        /// <summary>
        /// Header and ListDrawerSettings attach to the field after their doc comment.
        /// </summary>
        [Header("Player Attributes")]
        /// <summary>
        /// Name of the player.
        /// </summary>
        public Text PlayerName;

        /// <summary>
        /// Displays information text about of player. Used to display lock condition of player.
        /// </summary>
        public Text PlayerInfoText;
        /// <summary>
        /// Info text about player canvas if teh player has a lock condition.
        /// </summary>
        public GameObject PlayerInfoObject;
        /// <summary>
        /// The amount of coins the user selects for purchase.
        /// </summary>
        public Text CoinsAmount;
        /// <summary>
        /// Player purchase button.
        /// </summary>
        public Button PurchaseButton;
        /// <summary>
        /// Player Purchase amount text.
        /// </summary>
        public Text PurchaseAmount;
        [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false)]
        /// <summary>
        /// Player weapon Image Attrubute.
        /// </summary>
        public Image[] AtrributeFillBars;

        [Header("UI Buttons")]
        /// <summary>
        /// Play this player.
        /// </summary>
        public Button PlayLevel;
        /// <summary>
        /// Show next player.
        /// </summary>
        public Button NextPlayer;
        /// <summary>
        /// Show previous player.
        /// </summary>
        public Button PreviousPlayer;
    }

    /// <summary>
    /// Inspector data for one selectable player. Only the purchase fields matching PurchaseType are
    /// shown.
    /// </summary>
    [System.Serializable]
    public class PlayerAttributes
    {
        [BoxGroup("Player Data")]
        public string PlayerName;
        /// <summary>
        /// Gameobject information from hierarchy.
        /// </summary>
        [BoxGroup("Player Data")]
        public GameObject PlayerObject;
        /// <summary>
        /// Descriptive text about player.
        /// </summary>
        [BoxGroup("Player Data")]
        [Tooltip("Text to display when this Player is locked.")]
        [Multiline]
        public string PlayerInfo;
        /// <summary>
        /// Player attribute percentage.
        /// </summary>
        [BoxGroup("Player Attributes")]
        [Range(0, 100)]
        [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false)]
        public int[] Attributes;
        /// <summary>
        /// Player unlock type which cna be level based or coin based.
        /// </summary>
        [BoxGroup("Player Purchase Meta")]
        public ItemPurchaseTypes PurchaseType;
        /// <summary>
        /// Coin based unlock price.
        /// </summary>
        [BoxGroup("Player Purchase Meta")]
        [ShowIf("VirtualItemBasedUnlock",true)]
        [Tooltip("Price of player in coins.")]
        public int VirtualItemPrice;
        /// <summary>
        /// Purchase amount of the player in real currency.
        /// </summary>
        [BoxGroup("Player Purchase Meta")]
        [ShowIf("CurrencyBasedUnlock",true)]
        [Tooltip("Price of player in real currency.")]
        public float CurrencyItemPrice;
        /// <summary>
        /// In-app item index of the player.
        /// </summary>
        [BoxGroup("Player Purchase Meta")]
        [ShowIf("CurrencyBasedUnlock",true)]
        [Tooltip("Item index of player in-app in NPSettings.")]
        public int CurrencyItemIndex;
        /// <summary>
        /// Level based Unlock amount.
        /// </summary>
        [BoxGroup("Player Purchase Meta")]
        [ShowIf("LevelBasedUnlock",true)]
        public int LevelRequired;

        /// <summary>
        /// Named in the ListDrawerSettings of Players as the element label, so renaming it breaks
        /// the label.
        /// </summary>
        public string GetPlayerName()
        {
            return PlayerName;
        }

        /// <summary>
        /// LevelBasedUnlock, VirtualItemBasedUnlock and CurrencyBasedUnlock are referenced by name
        /// in ShowIf attributes, so renaming them breaks those inspector conditions.
        /// </summary>
        public bool LevelBasedUnlock()
        {
            return PurchaseType.Equals(ItemPurchaseTypes.LevelBased);
        }

        public bool VirtualItemBasedUnlock()
        {
            return PurchaseType.Equals(ItemPurchaseTypes.VirtualItem);
        }

        public bool CurrencyBasedUnlock()
        {
            return PurchaseType.Equals(ItemPurchaseTypes.CurrencyItem);
        }
    }
}
