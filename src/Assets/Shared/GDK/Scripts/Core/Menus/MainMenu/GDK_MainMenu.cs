using UnityEngine;
using System;
using BrireLio.EasyMonetizer;
using Sirenix.OdinInspector;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu scene. It sets up ads and music, starts level or survival mode through the fader, and
/// handles sharing, rating, settings and background themes bought with coins.
/// </summary>
public class GDK_MainMenu : MonoBehaviour
{
    /// <summary>
    /// Next Scene when playing first level.
    /// </summary>
    [VerticalGroup("MainMenu",PaddingTop = 5, PaddingBottom = 5)]
    [BoxGroup("MainMenu/Scene Settings")]
    [SerializeField]
    private Scenes NextScene;
    /// <summary>
    /// Enable/disable load next scene through Loading Screen.
    /// </summary>
    [BoxGroup("MainMenu/Scene Settings")]
    [SerializeField]
    private bool EnableLoadingScreen;
    /// <summary>
    /// Should Survival Mode be enabled ?
    /// </summary>
    [BoxGroup("MainMenu/Scene Settings")]
    [SerializeField]
    private bool EnableSurvivalMode;
    /// <summary>
    /// Name of the scene for Survival Mode.
    /// </summary>
    [ShowIf("EnableSurvivalMode",true)]
    [BoxGroup("MainMenu/Scene Settings")]
    [SerializeField]
    private Scenes SurvivalModeScene;
    /// <summary>
    /// Sent on its own line after the product name and store name.
    /// </summary>
    [BoxGroup("MainMenu/Share Settings")]
    [SerializeField]
    [MultiLineProperty(3)]
    private string ShareMessage;
    /// <summary>
    /// UI Gameobject reference.
    /// </summary>
    [FoldoutGroup("UI References")]
    [SerializeField]
    private GameObject SettingsScreen;
    /// <summary>
    /// UI Gameobject reference.
    /// </summary>
    [FoldoutGroup("UI References")]
    [SerializeField]
    private GameObject ExitScreen;
    /// <summary>
    /// Enable/disable ads in this scene.
    /// </summary>
    private bool EnableAd;
    /// <summary>
    /// Ad sequece ID.
    /// </summary>
    private int SequenceID;
    /// <summary>
    /// Load Next scene.
    /// </summary>
    private bool StartLoadNextScene;
    /// <summary>
    /// Different ad type for scenes.
    /// </summary>
    private AdTypes AdType;
    /// <summary>
    /// The current scene.
    /// </summary>
    private Scenes CurrentScene;
    /// <summary>
    /// Shown only while BuyAllInapps, AllLevelsLock and AllPlayersUnlock are all true.
    /// BuyAllInapps() hides it again.
    /// </summary>
    public GameObject BuyAllButton;

    public GameObject ThemePanel,BuyThemePanel,NotEnoughCoinsPanel;
    /// <summary>
    /// Index of the theme last requested through ThemeCheck, from 0 to 3.
    /// </summary>
    int ThemeValue;
    public Text Coins;
    /// <summary>
    /// The parents of the three coin buttons are where the highlight sits once that theme is owned.
    /// </summary>
    public GameObject BuybtnDefault,Buybtn1Coin,Buybtn2Coin,Buybtn3Coin;
    /// <summary>
    /// Next Scene Loade fade duration.
    /// </summary>
    private float FadeDuration = 0.5f;
    public GameObject Highlight;
    /// <summary>
    /// Initialize the main menu scene.
    /// </summary>
    void Awake ()
    {
        // Initialize the game first.
        GameManager.Instance.InitializeGame();
        // Initialize the ads according to the scene.
        InitializeAds();
    }

    /// <summary>
    /// Initialize the menu content.
    /// </summary>
    void Start ()
    {
       
        // Starts on the default button so there is a highlight even when the saved theme is not
        // owned. ThemeCheck then moves it to the saved theme.
        Highlight.transform.SetParent(BuybtnDefault.transform);
        Highlight.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
        // If the saved value is 1 to 3 and that theme is not owned, this opens the buy panel as
        // soon as the menu loads.
        ThemeCheck(GameManager.Instance.BackGroundValue);
        BuyBtnHandle();

        Coins.text = SaveData.Instance.Coins.ToString();
        // Set the content and set the scene.
        InitializeScene();
        // Play the backgroud music.
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlayMusicLoop(SoundType.MenusMusic);
        }
        // Initialize the ads for the scene.
        AdsManager.SceneLoadEvent(CurrentScene.ToString());
        // Check if the all in-apps offer, the levels lock and the players lock are all still active. If all check, enable the button.
        if (SaveData.Instance.BuyAllInapps && SaveData.Instance.AllLevelsLock && SaveData.Instance.AllPlayersUnlock)
        {
            // Enable the buy all in apps button.
            BuyAllButton.SetActive(true);
        }
        else
        {
            // Disable the buy all in apps button.
            BuyAllButton.SetActive(false);
        }
    }

    /// <summary>
    /// Update the on escaped key pressed.
    /// </summary>
    void Update()
    {
        // Execute if back button pressed on android.
        if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            // Open Exit Canvas.
            OpenExitScreen();
        }
    }

    #region Ads

    /// <summary>
    /// Initialize the ads for the scene.
    /// </summary>
    private void InitializeAds()
    {
        // Set the current scene.
        CurrentScene = Scenes.MainMenu;
        // Set ad type for current scene.
        AdType = GDKSettings.GetCurrentSceneAdType(CurrentScene);
        // Set ad sequence ID for the current scene.
        SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
        // Check if ads can be show on current scene.
        EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);
        // Check if Ads are enabled.
        if(GDKSettings.IsAdvertisementsEnabled() && EnableAd)
        {
            // Show the ad icon.
            AdsManager.ShowIcon();
        }
        // Check if its first launch of the game.
        if(GameManager.Instance.FirstLaunch)
        {
            // Set first booth to false.
            GameManager.Instance.FirstLaunch = false;
        }
        // Atherwise show ad sequence.
        else
        {
            // Show ads for the scene.
            AdsManager.ShowAds(SequenceID,EnableAd,AdType,CurrentScene);
        }
    }

    #endregion

    /// <summary>
    /// Initialize the scene.
    /// </summary>
    private void InitializeScene()
    {
        // Replaces the 0.5 second default before any scene load reads FadeDuration.
        FadeDuration = GDKSettings.GetFadeDuration();
        // Set content for the settings screen.
        SettingsScreen.SetActive(false);

        // Set content for the exit screen.
        ExitScreen.SetActive(false);
    }

    /// <summary>
    /// Play button - Main Menu, to play first level.
    /// </summary>
    public void PlayLevelsMode()
    {
        // Check if button is clicked.
        if(!StartLoadNextScene)
        {
            // Play button click sfx.
            ButtonPressed();
            // Load the next scene.
            StartLoadNextScene = true;
            // Set the session starting scene.
            GameManager.Instance.SessionStartScene = CurrentScene;
            // Select the game mode.
            GameManager.Instance.CurrentGameMode = GameMode.LevelMode;
            // Load next scene.
            LoadNextScene();
        }
    }

    /// <summary>
    /// Play button - Main Menu, to play survival mode.
    /// </summary>
    public void PlaySurvivalMode()
    {
        // Check if button is clicked.
        if(!StartLoadNextScene)
        {
            // Play button click sfx.
            ButtonPressed();
            // Load the next scene.
            StartLoadNextScene = true;
            // Set the session starting scene.
            GameManager.Instance.SessionStartScene = CurrentScene;
            // Select the game mode.
            GameManager.Instance.CurrentGameMode = GameMode.SurvivalMode;
            // Load next scene.
            LoadNextScene();
        }
    }

    /// <summary>
    /// Share the game.
    /// </summary>
    public void ShareGame()
    {
        string storeName = string.Empty;
        if (GDKSettings.IsAmazonDevice())
        {
            storeName = "Amazon AppStore";
        }
        else
            storeName = "Google Play Store";
        var shareSheet = new ShareSheet();
        // The first line is the product name, a dash and the store name; ShareMessage follows on
        // the next line.
        shareSheet.Text = Application.productName + " - " + storeName + "\n" + ShareMessage;
        shareSheet.URL = GDKSettings.GetRateUsURL();
        // Anchors the share view at the last touch, for devices that show it as a popover.
        NPBinding.UI.SetPopoverPointAtLastTouchPosition();
        NPBinding.Sharing.ShowView( shareSheet, FinishedSharing );
    }

    /// <summary>
    /// Callback on finish sharing.
    /// </summary>
    void FinishedSharing ( eShareResult _result )
    {
        // Any result other than CANCELLED shows the thank-you alert.
        if (!_result.Equals(eShareResult.CANCELLED))
        {
            NPBinding.UI.ShowAlertDialogWithSingleButton("Share Successfull", "Thank you for sharing our game.", "Ok");
        }
    }

    /// <summary>
    /// Open Settings canvas.
    /// </summary>
    public void OpenSettingsScreen()
    {
        // Button pressed sfx.
        ButtonPressed();
        // Show settings screen.
        SettingsScreen.SetActive(true);
    }

    /// <summary>
    /// Close the settings canvas.
    /// </summary>
    public void CloseSettingsScreen()
    {
        // Button pressed sfx.
        ButtonPressed();
        // Hide settings screen.
        SettingsScreen.SetActive(false);
    }

    /// <summary>
    /// Open exit screen.
    /// </summary>
    public void OpenExitScreen()
    {
        // Button pressed sfx.
        ButtonPressed();
        // Show exit canvas.
        ExitScreen.SetActive(true);
    }

    /// <summary>
    /// Close the exit canvas.
    /// </summary>
    public void CloseExitScreen()
    {
        // Button pressed sfx.
        ButtonPressed();
        // Hide exit canvas.
        ExitScreen.SetActive(false);
    }

    /// <summary>
    /// Exit the game.
    /// </summary>
    public void ExitGame()
    {
        // Exit game.
        Application.Quit();
    }

    /// <summary>
    /// Show the privacy consent dialogue.
    /// </summary>
    public void PrivacyDialogue()
    {
        EasyMonetizer.Instance.ShowConsentDialogue();
    }

    /// <summary>
    /// Open the More Fun Games link.
    /// </summary>
    public void OpenMoreGames()
    {
        // Button pressed sfx.
        ButtonPressed();
        Application.OpenURL(GDKSettings.GetMoreFunURL());
    }

    /// <summary>
    /// Open the Rate My App screen.
    /// </summary>
    public void RateGame()
    {
        // Amazon devices get the rate URL in the browser instead of the in-app review prompt.
        if(!GDKSettings.IsAmazonDevice())
        {
            // Ask for review if not Amazon.
            NPBinding.Utility.RateMyApp.AskForReviewNow();
        }
        else
        {
            // Atherwise open URL.
            Application.OpenURL(GDKSettings.GetRateUsURL());
        }
    }

    /// <summary>
    /// Open Facebook page.
    /// </summary>
    public void LikeUs()
    {
        // Open Facebook page in browser.
        Application.OpenURL(GDKSettings.GetFacebookURL());
    }

    /// <summary>
    /// Remove Ads from the game.
    /// </summary>
    public void RemoveAds()
    {
        // In-app product index 0. These menus also use 2 and 3, so each button is tied to a fixed
        // position in the in-app product list.
        ButtonPressed();
        // Purchase remove ads from in-app.
        GDK_InAppController.Instance.BuyInAppProduct(0);
    }

    /// <summary>
    /// Restore purchased in-apps.
    /// </summary>
    public void RestorePurchases()
    {
        // Button pressed sfx.
        ButtonPressed();
        // Restore the purchased in-apps.
        GDK_InAppController.Instance.RestorePurchases();
    }

    /// <summary>
    /// Reset all of your saved data.
    /// </summary>
    public void ResetGame()
    {
        // To be 100% sure make it null.
        SaveData.Instance = null;
        // Clear save file.
        GDK_SaveLoad.DeleteProgress();
        // Initialize new save data.
        SaveData.Instance = new SaveData();
        // Must follow DeleteProgress; run earlier, it would read back the progress being reset.
        GDK_SaveLoad.LoadProgress();
    }

    /// <summary>
    /// Button pressed sfx.
    /// </summary>
    private void ButtonPressed()
    {
        // The SFX controller may not exist in the scene, so every menu sound is guarded by this
        // check.
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
        }
    }

    /// <summary>
    /// Start loading next scene.
    /// </summary>
    void LoadNextScene()
    {
        // Falls back to NextScene for any game mode other than the two handled below.
        Scenes _currentlevel = NextScene;
        switch(GameManager.Instance.CurrentGameMode)
        {
            case GameMode.LevelMode:
                _currentlevel = NextScene;
                break;
            case GameMode.SurvivalMode:
                _currentlevel = SurvivalModeScene;
                break;
        }
        // With the loading screen on, the LoadingScreen scene is loaded and the real target
        // travels through GameManager.NextSceneToLoad. Both paths fade in, load, then fade out
        // over FadeDuration.
        if (EnableLoadingScreen)
        {
            // Assign the level to be loaded.
            GameManager.Instance.NextSceneToLoad = _currentlevel;
            // Gradually fade in the screen.
            Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
        }
        else
        {
            // Gradually fade in the screen then load level.
            Fader.Instance.FadeIn(FadeDuration).LoadLevel(_currentlevel.ToString()).FadeOut(FadeDuration);
        }
    }

    #region Callbacks

    /// <summary>
    /// Purchase all in-apps in game.
    /// </summary>
    public void PurchaseAllInApps()
    {
        // Button pressed sfx.
        ButtonPressed();

        // Purchase all in-apps.
        GDK_InAppController.Instance.BuyInAppProduct(3);
    }

    /// <summary>
    /// All in-apps purchased.
    /// </summary>
    public void BuyAllInapps()
    {
        // Remove all ads.
        SaveData.Instance.BuyAllInapps = false;
        // Disable the all in app button.
        BuyAllButton.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Theme 0 is always selectable. Themes 1 to 3 are applied only if the matching SaveData
    /// BackGround flag is set; otherwise the buy panel opens and the current background stays.
    /// Values outside 0 to 3 change nothing except ThemeValue.
    /// </summary>
    public void ThemeCheck(int Value)
    {
        // Stored before the ownership checks so that, when the buy panel opens, BuyBtnFunc knows
        // which theme the player is trying to buy.
        ThemeValue = Value;
        // The default button is never hidden, so the highlight can sit on the button itself.
        if (Value.Equals(0))
        {
            GameManager.Instance.BackGroundValue = 0;
            Highlight.transform.SetParent(BuybtnDefault.transform);
            Highlight.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
        }

        if(Value.Equals(1))
        {
            print(Buybtn1Coin.transform.parent.name);
            if (!SaveData.Instance.BackGround1)
            {
                BuyThemePanel.SetActive(true);
            }

            else
            {
                GameManager.Instance.BackGroundValue = 1;
                // The highlight goes under the buy button's parent, not the button itself.
                // BuyBtnHandle deactivates the buy button of an owned theme, and a child of an
                // inactive object is hidden too.
                Highlight.transform.SetParent(Buybtn1Coin.transform.parent.transform);
                Highlight.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
            }

          
        }
        
        if(Value.Equals(2))
        {
            if (!SaveData.Instance.BackGround2)
            {
                BuyThemePanel.SetActive(true);
            }
            else
            {
                GameManager.Instance.BackGroundValue = 2;
                Highlight.transform.SetParent(Buybtn2Coin.transform.parent.transform);
                Highlight.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
            }




            
        }

        if (Value.Equals(3))
        {
            if (!SaveData.Instance.BackGround3)
            {
                BuyThemePanel.SetActive(true);
            }

            else
            {
                GameManager.Instance.BackGroundValue = 3;
                Highlight.transform.SetParent(Buybtn3Coin.transform.parent.transform);
                Highlight.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
            }
          
               
            
        }
    }

    /// <summary>
    /// Buys the theme last passed to ThemeCheck. Prices are 1000, 2500 and 5000 coins for themes 1,
    /// 2 and 3, so 3000 coins buying theme 2 leaves 500. A successful purchase also selects the
    /// theme at once.
    /// </summary>
    public void BuyBtnFunc()
    {
        print(ThemeValue);
        if (ThemeValue.Equals(1))
        {
            if (SaveData.Instance.Coins >= 1000)
            {
                SaveData.Instance.Coins -= 1000;
                Coins.text = SaveData.Instance.Coins.ToString();
                SaveData.Instance.BackGround1 = true;
                BuyThemePanel.SetActive(false);
                GameManager.Instance.BackGroundValue = 1;
                Highlight.transform.SetParent(Buybtn1Coin.transform.parent.transform);
                Highlight.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
                // Hides the buy button that was just paid for. The highlight already sits on its
                // parent, so it stays visible.
                BuyBtnHandle();
            }
            else
            {
                BuyThemePanel.SetActive(false);
                NotEnoughCoinsPanel.SetActive(true);

            }

        }

        if (ThemeValue.Equals(2))
        {
            if (SaveData.Instance.Coins >= 2500)
            {
                SaveData.Instance.Coins -= 2500;
                Coins.text = SaveData.Instance.Coins.ToString();
                SaveData.Instance.BackGround2 = true;
                BuyThemePanel.SetActive(false);
                GameManager.Instance.BackGroundValue = 2;
                Highlight.transform.SetParent(Buybtn2Coin.transform.parent.transform);
                Highlight.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
                BuyBtnHandle();
            }
            else
            {
                BuyThemePanel.SetActive(false);
                NotEnoughCoinsPanel.SetActive(true);

            }

        }

        if (ThemeValue.Equals(3))
        {
            if (SaveData.Instance.Coins >= 5000)
            {
                SaveData.Instance.Coins -= 5000;
                Coins.text = SaveData.Instance.Coins.ToString();
                SaveData.Instance.BackGround3 = true;
                BuyThemePanel.SetActive(false);
                GameManager.Instance.BackGroundValue = 3;
                Highlight.transform.SetParent(Buybtn3Coin.transform.parent.transform);
                Highlight.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
                BuyBtnHandle();
            }
            else
            {
                BuyThemePanel.SetActive(false);
                NotEnoughCoinsPanel.SetActive(true);

            }

        }

        // Runs on every path, including a purchase without enough coins or ThemeValue 0, so
        // progress is written even when nothing changed.
        GDK_SaveLoad.SaveProgress();

    }

    /// <summary>
    /// Only ever hides buttons. Nothing here turns a buy button back on once its theme is owned.
    /// </summary>
    private void BuyBtnHandle()
    {
        if (SaveData.Instance.BackGround1)
        {
            Buybtn1Coin.SetActive(false); 
        }

        if (SaveData.Instance.BackGround2)
        {
            Buybtn2Coin.SetActive(false);
        }

        if (SaveData.Instance.BackGround3)
        {
            Buybtn3Coin.SetActive(false);
        }

    }
}
