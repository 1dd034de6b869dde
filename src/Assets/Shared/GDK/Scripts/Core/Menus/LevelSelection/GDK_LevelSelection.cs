/*
 * Drives the level selection menu. It reads the level count, lock flag and fade time from
 * GDKSettings, numbers the buttons under LevelsPanel, wires each button to select its level, and
 * marks which buttons can be played. Awake initializes the game and requests this scene's ad
 * before Start builds the buttons. Selecting a level stores it in GameManager.CurrentLevel,
 * updates the optional info text and moves the single HighlightState object onto that button. Next
 * and Back load a scene through the Fader, and a shared flag lets only the first press of either
 * take effect.
 */
using UnityEngine;
using UnityEngine.UI;
using BrireLio.EasyMonetizer;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

public class GDK_LevelSelection : MonoBehaviour {
	[VerticalGroup ("LevelSelection", PaddingTop=5)]
	[BoxGroup("LevelSelection/Scene Settings")]
	[SerializeField] Scenes PreviousScene;
	[BoxGroup ("LevelSelection/Scene Settings")]
	[SerializeField] Scenes NextScene;
	[BoxGroup ("LevelSelection/Scene Settings")]
	[SerializeField] bool EnableLoadingScreen;
	[BoxGroup ("LevelSelection/Scene Settings")]
	[SerializeField] bool EnableLevelInfo;
	[BoxGroup ("LevelSelection/Scene Settings")]
	[SerializeField] bool EnableDynamicLabels;

	[VerticalGroup ("UI", PaddingTop=5)]
	[FoldoutGroup("UI/UI References")]
	[SerializeField] GameObject LevelsPanel;
	[FoldoutGroup("UI/UI References")]
	[SerializeField] GameObject HighlightState;
	[FoldoutGroup("UI/UI References")]
	[SerializeField] GameObject InfoPanel;
	[FoldoutGroup("UI/UI References")]
	[SerializeField] Text InfoText;

	[VerticalGroup ("LevelInfo", PaddingTop=5)]
	[Multiline]
	[ListDrawerSettings (Expanded = false, ShowIndexLabels = true, DraggableItems = false, ShowPaging = true, NumberOfItemsPerPage = 10)]
	[ShowIf ("EnableLevelInfo", true)]
	[SerializeField] string[] LevelInfo;

	/// <summary>
	/// Ad settings for this scene, looked up once in InitializeAds and passed to AdsManager.
	/// </summary>
	bool EnableAd;
	AdTypes AdType;
	int SequenceID;
	float FadeDuration = 0.5f;
	int PlayableLevels = 10;
	/// <summary>
	/// When true, only levels up to the saved progress in SaveData.Instance.Level can be chosen;
	/// when false, every level up to PlayableLevels is open.
	/// </summary>
	bool LockLevels;
	List<Button> LevelButtons = new List<Button>();

	Scenes CurrentScene;
	/// <summary>
	/// Set by the first Next or Back press and never cleared here, so repeated taps during a fade
	/// cannot start a second load.
	/// </summary>
	bool StartLoadNextScene;
	public GameObject LevelsUnlockButton;

	void Awake () {
		GameManager.Instance.InitializeGame ();
		AdsManager.DestroyIcon ();
		InitializeAds ();
	}

	void Start () {
		InitializeScene ();
		InitializeLevels ();
		if (GameManager.Instance.IsSFXControllerAvailable ()) {
			GDK_SFXController.Instance.PlayMusicLoop (SoundType.MenusMusic);
		}
		AdsManager.SceneLoadEvent (CurrentScene.ToString());

		if (!SaveData.Instance.AllLevelsLock) {
			LevelsUnlockButton.SetActive (false);
		}
	}

	void InitializeAds () {
		CurrentScene =Scenes.LevelSelection;
		AdType = GDKSettings.GetCurrentSceneAdType (CurrentScene);
		SequenceID = GDKSettings.GetCurrentSceneSequenceID (CurrentScene);
		EnableAd = GDKSettings.GetCurrentSceneAdStatus (CurrentScene);

		AdsManager.ShowAds (SequenceID, EnableAd, AdType, CurrentScene);
	}

	public void UnlockAllLevels()
	{
		// Raising the saved level to the playable count opens every button under the lock rules in
		// SwitchLevelState.
		SaveData.Instance.Level = GDKSettings.GetPlayableLevels ();
		GDK_SaveLoad.SaveProgress ();
		// InitializeLevels appends to LevelButtons, so the list is emptied first; otherwise each
		// button would appear twice.
		LevelButtons.Clear ();
		LevelButtons.TrimExcess ();
		InitializeLevels ();
		LevelsUnlockButton.SetActive (false);
	}

	public void LevelsInapp()
	{
		ButtonPressed ();
		GDK_InAppController.Instance.BuyInAppProduct (1);
	}

	private void InitializeScene () {
		PlayableLevels = GDKSettings.GetPlayableLevels ();
		LockLevels = GDKSettings.GetLevelLockStatus ();
		FadeDuration = GDKSettings.GetFadeDuration ();

		HighlightState.SetActive (false);

		if (EnableLevelInfo) {
			InfoPanel.SetActive (true);
		} else {
			InfoPanel.SetActive (false);
		}
	}

	private void InitializeLevels () {
		// Buttons are numbered 1..N in the hierarchy order that GetComponentsInChildren returns.
		// The sort below parses those names back, so it keeps that same order.
		Button[] Levels = LevelsPanel.transform.GetComponentsInChildren<Button> ();
		for (int L = 0; L < Levels.Length; L++) {
			Levels [L].gameObject.name = (L + 1).ToString ();
			LevelButtons.Add (Levels [L]);
		}

		LevelButtons = LevelButtons.OrderBy (x => int.Parse (x.gameObject.name)).ToList ();

		for (int L = 0; L < LevelButtons.Count; L++) {
			// A fresh local is created on each iteration, so each listener captures its own level
			// number rather than the final loop value.
			int Level = L + 1;
			if (EnableDynamicLabels) {
				LevelButtons [L].GetComponentInChildren<Text> ().text = Level.ToString ();
				LevelButtons [L].GetComponentInChildren<Text> ().enabled = true;
			} else {
				LevelButtons [L].GetComponentInChildren<Text> ().enabled = false;
			}

			//Assign Events
			LevelButtons [L].onClick.RemoveAllListeners ();
			LevelButtons [L].onClick.AddListener (() => SelectLevel (Level));
			if (GameManager.Instance.IsSFXControllerAvailable ()) {
				LevelButtons [L].onClick.AddListener (() => GDK_SFXController.Instance.PlaySingleSFX (SoundType.ButtonPressed));
			}
			// Selecting each level in turn runs SwitchLevelState for every button, but only the
			// final selection after the loop decides which button stays highlighted.
			SelectLevel (Level);
		}
		// With locking, the start selection is the saved level capped at PlayableLevels: a saved
		// level of 12 with 10 playable selects 10, and a saved level of 3 selects 3. Without
		// locking, level 1 is selected.
		if (LockLevels) {
			if (SaveData.Instance.Level > PlayableLevels) {
				SelectLevel (PlayableLevels);
			} else {
				SelectLevel (SaveData.Instance.Level);
			}
		} else {
			SelectLevel (1);
		}
	}

	private void SelectLevel (int Level) {
		GameManager.Instance.CurrentLevel = Level;
		// LevelInfo is zero-based, so level 1 shows LevelInfo[0]; levels beyond the array keep the
		// previous text.
		if (EnableLevelInfo && Level <= LevelInfo.Length)
			InfoText.text = LevelInfo [Level - 1];
		SwitchLevelState (Level);
	}

	private void SwitchLevelState (int Level) {
		// B is a zero-based index, so button B holds level B + 1. A button is open when B is below
		// PlayableLevels and, with locking, also below the saved level. For example, with locking,
		// a saved level of 3 and 10 playable, buttons 1 to 3 are open and buttons 4 onward are
		// disabled with hidden labels.
		for (int B = 0; B < LevelButtons.Count; B++) {
			if (!(LockLevels)) {
				if (B < PlayableLevels) {
					if (B == Level - 1) {
						HighlightState.SetActive (true);
						// Reparenting with zero offsets puts the highlight's edges on its anchors
						// inside the selected button; that button's interactable state is left
						// unchanged.
						HighlightState.transform.SetParent (LevelButtons [B].gameObject.transform);
						HighlightState.GetComponent<RectTransform> ().offsetMin = new Vector2 (0f, 0f);
						HighlightState.GetComponent<RectTransform> ().offsetMax = new Vector2 (0f, 0f);
					} else {
						LevelButtons [B].interactable = true;
					}
				} else {
					LevelButtons [B].interactable = false;
					LevelButtons [B].GetComponentInChildren<Text> ().enabled = false;
				}
			} else if (LockLevels) {
				if (B < SaveData.Instance.Level && B < PlayableLevels) {
					if (B == Level - 1) {
						HighlightState.SetActive (true);
						HighlightState.transform.SetParent (LevelButtons [B].gameObject.transform);
						HighlightState.GetComponent<RectTransform> ().offsetMin = new Vector2 (0f, 0f);
						HighlightState.GetComponent<RectTransform> ().offsetMax = new Vector2 (0f, 0f);
					} else {
						LevelButtons [B].interactable = true;
					}
				} else {
					LevelButtons [B].interactable = false;
					LevelButtons [B].GetComponentInChildren<Text> ().enabled = false;
				}
			}
		}
	}

	private void ButtonPressed () {
		if (GameManager.Instance.IsSFXControllerAvailable ()) {
			GDK_SFXController.Instance.PlaySingleSFX (SoundType.ButtonPressed);
		}
	}

	public void NextButton () {
		if (!StartLoadNextScene) {
			StartLoadNextScene = true;
			GameManager.Instance.SessionStartScene = CurrentScene;
			ButtonPressed ();
			if (EnableLoadingScreen) {
				// The loading screen reads NextSceneToLoad to know which scene to load after it.
				GameManager.Instance.NextSceneToLoad = NextScene;
				Fader.Instance.FadeIn (FadeDuration).LoadLevel (Scenes.LoadingScreen.ToString ()).FadeOut (FadeDuration);
			} else {
				Fader.Instance.FadeIn (FadeDuration).LoadLevel (NextScene.ToString ()).FadeOut (FadeDuration);
			}
		}
	}

	public void BackButton () {
		if (!StartLoadNextScene) {
			ButtonPressed ();
			StartLoadNextScene = true;
			LoadPreviousScene ();
		}
	}

	private void LoadPreviousScene () {
		Fader.Instance.FadeIn (FadeDuration).LoadLevel (PreviousScene.ToString ()).FadeOut (FadeDuration);
	}
}
