/*
 * Level selection screen. Awake initializes the game and shows this scene's ads; Start reads the
 * playable count, lock flag and fade time, builds the button list from LevelsPanel's children, and
 * wires each button to select its level. Selecting a level stores it on GameManager, shows its
 * info text and recomputes every button's state: which buttons are interactable, which overlay
 * child shows, and where the highlight sits. Next and Back are guarded by a single flag, so only
 * the first press starts a fade to another scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using Sirenix.OdinInspector;

public class GDK_LevelSelection : MonoBehaviour
{

	#region  Declarations

	[SerializeField]
	[BoxGroup("LevelSelection/Scene Settings")]
	[VerticalGroup("LevelSelection", PaddingTop = 5)]
	private Scenes PreviousScene;
	[SerializeField]
	[BoxGroup("LevelSelection/Scene Settings")]
	private Scenes NextScene;
	[SerializeField]
	[BoxGroup("LevelSelection/Scene Settings")]
	private bool EnableLoadingScreen;
	[SerializeField]
	[BoxGroup("LevelSelection/Scene Settings")]
	private bool EnableLevelInfo;
	[SerializeField]
	[BoxGroup("LevelSelection/Scene Settings")]
	private bool EnableDynamicLabels;

	[SerializeField]
	[FoldoutGroup("UI/UI References")]
	[VerticalGroup("UI", PaddingTop = 5)]
	private GameObject LevelsPanel;
	[SerializeField]
	[FoldoutGroup("UI/UI References")]
	private GameObject HighlightState;
	[FoldoutGroup("UI/UI References")]
	[SerializeField]
	private GameObject InfoPanel;
	[SerializeField]
	[FoldoutGroup("UI/UI References")]
	private Text InfoText;

	/// <summary>
	/// Read as LevelInfo[Level - 1] on every selection, even when EnableLevelInfo is off, so it
	/// needs at least one entry per button.
	/// </summary>
	[SerializeField]
	[ShowIf ("EnableLevelInfo", true)]
	[Multiline]
	[VerticalGroup("LevelInfo", PaddingTop = 5)]
	[ListDrawerSettings (Expanded = false, ShowIndexLabels = true, DraggableItems = false, ShowPaging = true, NumberOfItemsPerPage = 10)]
	private string[] LevelInfo;

	private float FadeDuration = 0.5f;
	private bool EnableAd;
	private AdTypes AdType;
	private int SequenceID;
	/// <summary>
	/// This default is replaced by GDKSettings in InitializeScene before any button is built.
	/// </summary>
	private int PlayableLevels = 11;
	private List<Button> LevelButtons = new List<Button> ();
	private bool LockLevels;
	private Scenes CurrentScene;
	/// <summary>
	/// Set by the first Next or Back press and never reset, so later presses do nothing while the
	/// fade and load run.
	/// </summary>
	private bool StartLoadNextScene;
	public GameObject LevelsUnlockButton;

	#endregion

	#region Components

	private void Awake(){
		GameManager.Instance.InitializeGame ();
		AdsManager.DestroyIcon ();
		InitializeAds ();
	}

	void Start ()
	{
		InitializeScene ();
		InitializeLevels ();
		if (GameManager.Instance.IsSFXControllerAvailable ())
			GDK_SFXController.Instance.PlayMusicLoop (SoundType.MenusMusic);
		AdsManager.SceneLoadEvent (CurrentScene.ToString ());
		if (!SaveData.Instance.AllLevelsLock) {
			LevelsUnlockButton.SetActive (false);
		}
	}

	#endregion

	#region Methods

	private void InitializeAds(){
		CurrentScene = Scenes.LevelSelection;
		AdType = GDKSettings.GetCurrentSceneAdType (CurrentScene);
		SequenceID = GDKSettings.GetCurrentSceneSequenceID (CurrentScene);
		EnableAd = GDKSettings.GetCurrentSceneAdStatus (CurrentScene);
		AdsManager.ShowAds (SequenceID, EnableAd, AdType, CurrentScene);
	}

	public void UnlockAllLevels(){
		// Setting the saved level to the playable count makes the locked-mode check i <
		// SaveData.Level true for every playable index.
		SaveData.Instance.Level = GDKSettings.GetPlayableLevels ();
		GDK_SaveLoad.SaveProgress ();
		// Listeners are re-added per rebuild, so the old ones are removed and the list is cleared
		// first to avoid duplicate listeners and buttons.
		for (int i = 0; i < LevelButtons.Count; i++) {
			LevelButtons [i].onClick.RemoveAllListeners ();
		}
		LevelButtons.Clear ();
		LevelButtons.TrimExcess ();
		InitializeLevels ();
		LevelsUnlockButton.SetActive (false);
	}

	public void LevelsInapp(){
		ButtonPressed ();
		GDK_InAppController.Instance.BuyInAppProduct (1);
	}

	private void InitializeScene ()
	{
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

	private void InitializeLevels ()
	{
		// Buttons are renamed 1..n in hierarchy order so the sort below and the labels agree with
		// their position.
		Button[] Buttons = LevelsPanel.transform.GetComponentsInChildren<Button> ();
		for (int i = 0; i < Buttons.Length; i++) {
			Buttons [i].gameObject.name = (i + 1).ToString ();
			LevelButtons.Add (Buttons [i]);
		}
		// Sorting parses the names as numbers, so names 1, 2, 10 stay in that order instead of the
		// string order 1, 10, 2.
		LevelButtons = LevelButtons.OrderBy (x => int.Parse (x.gameObject.name)).ToList ();
		for (int i = 0; i < LevelButtons.Count; i++) {
			// Copied per iteration because the for-loop variable is shared by all lambdas;
			// capturing i would hand every button the final count.
			int Level = i + 1;
			if (EnableDynamicLabels) {
				LevelButtons [i].GetComponentInChildren<Text> ().text = Level.ToString ();
				LevelButtons [i].GetComponentInChildren<Text> ().enabled = true;
			} else {
				LevelButtons [i].GetComponentInChildren<Text> ().enabled = false;
			}
			LevelButtons [i].onClick.AddListener (() => SelectLevel (Level));
			if (GameManager.Instance.IsSFXControllerAvailable ()) {
				LevelButtons [i].onClick.AddListener (() => GDK_SFXController.Instance.PlaySingleSFX (SoundType.ButtonPressed));
			}
			// Each call reruns SwitchLevelState over all buttons, so every button has its lock
			// state set during the build; the selection below decides the final highlight.
			SelectLevel (Level);
		}
		// When locked, the furthest saved level is selected, capped at the playable count, e.g.
		// saved 14 with 11 playable selects 11; when unlocked, level 1 is selected.
		if(LockLevels){
			if(SaveData.Instance.Level > PlayableLevels){
				SelectLevel (PlayableLevels);
			}else{
				SelectLevel (SaveData.Instance.Level);
			}
		}else{
			SelectLevel (1);
		}
	}

	private void SelectLevel (int Level)
	{
		GameManager.Instance.CurrentLevel = Level;
		InfoText.text = LevelInfo [Level - 1];
		SwitchLevelState (Level);
	}

	/// <summary>
	/// The selected button keeps its current interactable state and only gets the highlight, which
	/// is reparented to it with zero offsets so it fills the button's anchor area.
	/// </summary>
	private void SwitchLevelState (int Level)
	{
		for (int i = 0; i < LevelButtons.Count; i++) {
			if (!LockLevels) {
				if (i < PlayableLevels) {
					if (i == Level - 1) {
						HighlightState.SetActive (true);
						HighlightState.transform.SetParent (LevelButtons [i].gameObject.transform);
						HighlightState.GetComponent<RectTransform> ().offsetMin = new Vector2 (0, 0);
						HighlightState.GetComponent<RectTransform> ().offsetMax = new Vector2 (0, 0);
					} else {
						LevelButtons [i].interactable = true;
					}
				} else {
					// The label's number picks the overlay: child 1 for a level within
					// PlayableLevels, otherwise child 2 with child 1 hidden; e.g. with 11
					// playable, the button labelled 12 shows child 2.
					LevelButtons [i].interactable = false;
					if(int.Parse(LevelButtons[i].GetComponentInChildren<Text>().text) <= PlayableLevels){
						LevelButtons [i].transform.GetChild (1).gameObject.SetActive (true);
					}else{
						LevelButtons [i].transform.GetChild (1).gameObject.SetActive (false);
						LevelButtons [i].transform.GetChild (2).gameObject.SetActive (true);
					}
					LevelButtons [i].GetComponentInChildren<Text> ().enabled = false;
				}
			} else if (LockLevels) {
				// In locked mode a button opens only below both the saved level and the playable
				// count, e.g. saved level 4 opens indexes 0 to 3, which are levels 1 to 4.
				if (i < SaveData.Instance.Level && i < PlayableLevels) {
					if (i == Level - 1) {
						HighlightState.SetActive (true);
						HighlightState.transform.SetParent (LevelButtons [i].gameObject.transform);
						HighlightState.GetComponent<RectTransform> ().offsetMin = new Vector2 (0, 0);
						HighlightState.GetComponent<RectTransform> ().offsetMax = new Vector2 (0, 0);
					} else {
						LevelButtons [i].interactable = true;	
						// Both overlay children are hidden on open buttons, which clears the lock
						// marks an earlier pass may have shown.
						LevelButtons [i].transform.GetChild (1).gameObject.SetActive (false);
						LevelButtons [i].transform.GetChild (2).gameObject.SetActive (false);
					}
				} else {
					LevelButtons [i].interactable = false;
					if(int.Parse(LevelButtons[i].GetComponentInChildren<Text>().text) <= PlayableLevels){
						LevelButtons [i].transform.GetChild (1).gameObject.SetActive (true);
					}else{
						LevelButtons [i].transform.GetChild (1).gameObject.SetActive (false);
						LevelButtons [i].transform.GetChild (2).gameObject.SetActive (true);
					}
					LevelButtons [i].GetComponentInChildren<Text> ().enabled = false;
				}
			}
		}
	}

	private void ButtonPressed(){
		if (GameManager.Instance.IsSFXControllerAvailable ())
			GDK_SFXController.Instance.PlaySingleSFX (SoundType.ButtonPressed);
	}

	public void NextButton ()
	{
		if (!StartLoadNextScene) {
			StartLoadNextScene = true;
			// The starting scene is recorded before the load begins.
			GameManager.Instance.SessionStartScene = CurrentScene;
			ButtonPressed ();
			if (EnableLoadingScreen) {
				// This must be set before the fade starts, because the loading screen reads
				// NextSceneToLoad once it has loaded.
				GameManager.Instance.NextSceneToLoad = NextScene;
				Fader.Instance.FadeIn (FadeDuration).LoadLevel (Scenes.LoadingScreen.ToString()).FadeOut (FadeDuration);
			} else {
				Fader.Instance.FadeIn (FadeDuration).LoadLevel (NextScene.ToString()).FadeOut (FadeDuration);
			}
		}
	}

	public void BackButton ()
	{
		if (!StartLoadNextScene) {
			ButtonPressed ();
			StartLoadNextScene = true;
			LoadPreviousScene ();
		}
	}

	private void LoadPreviousScene ()
	{
		Fader.Instance.FadeIn (FadeDuration).LoadLevel (PreviousScene.ToString()).FadeOut (FadeDuration);
	}

	#endregion
}
