/*
 * Shows a loading bar while the scene stored in GameManager.NextSceneToLoad loads in the
 * background, then fades to it. Start waits DelayTime and begins an asynchronous load with
 * activation held back. Update animates the bar and, once both the bar and the load are near the
 * end, starts ActivateLevel exactly once. A native ad may be shown on entry, and it is hidden when
 * the next scene is allowed to activate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using Sirenix.OdinInspector;

public class GDK_LoadingScreen : MonoBehaviour {
	[VerticalGroup ("MainMenu", PaddingTop=5, PaddingBottom = 5)]
	[BoxGroup("MainMenu/Scene Settings")]
	[SerializeField] float DelayTime;

	[FoldoutGroup("UI References")]
	[SerializeField] Image LoadingBar;

	bool EnableAd;
	AdTypes AdType;
	int SequenceID;
	float FadeDuration = 0.5f;
	AsyncOperation Async;
	bool LevelLoadComplete;

	Scenes CurrentScene;

	void Awake () {
		InitializeAds ();
	}

	void Start () {
		InitializeScene ();
		StartCoroutine (StartLevelLoad ());
	}

	void InitializeAds () {
		CurrentScene = Scenes.LevelSelection;
		AdType = GDKSettings.GetCurrentSceneAdType (CurrentScene);
		SequenceID = GDKSettings.GetCurrentSceneSequenceID (CurrentScene);
		EnableAd = GDKSettings.GetCurrentSceneAdStatus (CurrentScene);

		if (EnableAd) {
			AdsManager.ShowRavenNativeAd ();
			AdsManager.ShowNativeAd (SequenceID);
		}
	}

	private void InitializeScene () {
		FadeDuration = GDKSettings.GetFadeDuration ();
		LoadingBar.fillAmount = 0f;

		if (GameManager.Instance.IsSFXControllerAvailable ()) {
			GDK_SFXController.Instance.PlayMusicLoop (SoundType.MenusMusic);
		}
	}

	void Update () {
		if (Async != null) {
			if (!(Async.isDone)) {
				// With activation held back, Unity stops reporting progress at 0.9. Below 0.8 the
				// bar eases toward the reported progress; for example, a fill of 0.5, progress of
				// 0.9 and deltaTime of 0.02 gives 0.508. Above 0.8 it eases toward 1 five times
				// faster.
				if (LoadingBar.fillAmount < 0.8f) {
					LoadingBar.fillAmount = Mathf.Lerp (LoadingBar.fillAmount, Async.progress, Time.deltaTime);
				} else if (LoadingBar.fillAmount >= 0.8f && (LoadingBar.fillAmount != 1f)) {
					LoadingBar.fillAmount = Mathf.Lerp (LoadingBar.fillAmount, 1, Time.deltaTime * 5f);
					if (LoadingBar.fillAmount >= 0.98f && Async.progress >= 0.9f) {
						// The flag keeps later frames from starting ActivateLevel again while the
						// fade runs.
						if (!LevelLoadComplete) {
							LevelLoadComplete = true;
							StartCoroutine (ActivateLevel ());
						}
					}
				}
			}
		}
	}

	IEnumerator StartLevelLoad () {
		yield return new WaitForSeconds (DelayTime);
		Async = SceneManager.LoadSceneAsync (GameManager.Instance.NextSceneToLoad.ToString ());
		Async.allowSceneActivation = false;
		yield return Async;
	}

	IEnumerator ActivateLevel () {
		if (GameManager.Instance.NextSceneToLoad.Equals (Scenes.GamePlay) && GameManager.Instance.IsSFXControllerAvailable ()) {
			GDK_SFXController.Instance.CrossFadeMusicLoop (SoundType.GamePlayMusic);
		}
		Fader.Instance.FadeIn (FadeDuration);
		// The extra 0.2 seconds lets the fade cover the screen before the scene switch is allowed.
		yield return new WaitForSeconds (FadeDuration + 0.2f);
		Async.allowSceneActivation = true;
		AdsManager.HideRavenNativeAd ();
		Fader.Instance.FadeOut (FadeDuration);
	}
}
