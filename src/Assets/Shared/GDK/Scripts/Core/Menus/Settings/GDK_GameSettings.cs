/*
 * Binds the music and sound-effect sliders of the settings panel to saved volumes. Opening the
 * panel loads the stored values, and slider changes apply live through the SFX controller when one
 * exists. Save writes the values to SaveData and persists them, while Discard restores the sliders
 * and reloads the controller's default volumes. Both Save and Discard close the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class GDK_GameSettings : MonoBehaviour {
	[FoldoutGroup("UI Panels")]
	public Slider MusicSlider;
	[FoldoutGroup("UI Panels")]
	public Slider SFXSlider;

	void OnEnable() {
		LoadStoredValues();
	}

	private void LoadStoredValues() {
		MusicSlider.value = SaveData.Instance.MusicVolume;
		SFXSlider.value = SaveData.Instance.SFXVolume;
	}

	public void SetMusicVolume() {
		if (GameManager.Instance.IsSFXControllerAvailable()) {
			GDK_SFXController.Instance.SetMusicVolume(MusicSlider.value);
		}
	}

	public void SetSFXVolume() {
		if (GameManager.Instance.IsSFXControllerAvailable()) {
			GDK_SFXController.Instance.SetSFXVolume(SFXSlider.value);
		}
	}

	public void SaveSettings() {
		SaveData.Instance.MusicVolume = MusicSlider.value;
		SaveData.Instance.SFXVolume = SFXSlider.value;
		GDK_SaveLoad.SaveProgress();
		gameObject.SetActive(false);
	}

	public void DiscardSettings() {
		LoadStoredValues();
		if (GameManager.Instance.IsSFXControllerAvailable()) {
			GDK_SFXController.Instance.LoadDefaultVolumes();
		}
		gameObject.SetActive(false);
	}
}
