/*
 * Volume settings panel: opening it copies the saved music and effects volumes into the sliders,
 * and the slider callbacks push live values to the sound controller when one is available. Saving
 * writes the slider values to SaveData, persists them and hides the panel. Discarding puts the
 * saved values back on the sliders, has the controller reload its volumes, and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class GDK_GameSettings : MonoBehaviour {

	#region Declarations

	[FoldoutGroup ("UI Panels")]
	public Slider MusicSlider;
	[FoldoutGroup ("UI Panels")]
	public Slider SFXSlider;

	#endregion

		#region Components

	private void OnEnable(){
		LoadStoredValues ();
	}

	#endregion

	#region Methods

	private void LoadStoredValues(){
		MusicSlider.value = SaveData.Instance.MusicVolume;
		SFXSlider.value = SaveData.Instance.SFXVolume;
	}

	public void SetMusicVolume(){
		if (GameManager.Instance.IsSFXControllerAvailable ()) {
			GDK_SFXController.Instance.SetMusicVolume (MusicSlider.value);
		}
	}

	public void SetSFXVolume(){
		if (GameManager.Instance.IsSFXControllerAvailable ()) {
			GDK_SFXController.Instance.SetSFXVolume (SFXSlider.value);
		}
	}

	public void SaveSettings(){
		// Values go into SaveData before SaveProgress so the new volumes are the ones persisted;
		// because the panel is hidden last, OnEnable reloads them when it next opens.
		SaveData.Instance.MusicVolume = MusicSlider.value;
		SaveData.Instance.SFXVolume = SFXSlider.value;
		GDK_SaveLoad.SaveProgress ();
		gameObject.SetActive (false);
	}

	public void DiscardSettings(){
		LoadStoredValues ();
		if (GameManager.Instance.IsSFXControllerAvailable ()) {
			GDK_SFXController.Instance.LoadDefaultVolumes ();
		}
		gameObject.SetActive (false);
	}

	#endregion

}
