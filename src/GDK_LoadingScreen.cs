/*
 * Loading screen: after DelayTime it starts an async load of GameManager.NextSceneToLoad with
 * activation held back, and Update animates the fill bar toward the load progress. When the bar is
 * nearly full and the load has reached 0.9, ActivateLevel switches to gameplay music if needed,
 * fades, lets the scene activate and hides the native ad. The ads shown in Awake use the
 * LevelSelection scene's settings.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;

public class GDK_LoadingScreen : MonoBehaviour {

	#region Declaration

	[BoxGroup("MainMenu/Scene Settings")]
	[VerticalGroup("MainMenu", PaddingTop = 5, PaddingBottom = 5)]
	[SerializeField]
	private float DelayTime;

	[SerializeField]
	[FoldoutGroup("UI References")]
	private Image LoadingBar;


	private bool EnableAd;
	private AdTypes AdType;
	private float FadeDuration = 0.5f;
	private int SequenceID;
	private AsyncOperation Async;
	private bool LevelLoadComplete;
	private Scenes CurrentScene;
	#endregion

	#region Components

	private void Awake(){
		InitializeAds ();
	}

	void Start () {
		InitializeScene ();
		StartCoroutine (StartLevelLoad ());
	}

	#endregion

	#region Methods

	private void InitializeAds(){
		CurrentScene = Scenes.LevelSelection;
		AdType = GDKSettings.GetCurrentSceneAdType (CurrentScene);
		SequenceID = GDKSettings.GetCurrentSceneSequenceID (CurrentScene);
		EnableAd = GDKSettings.GetCurrentSceneAdStatus (CurrentScene);
		AdsManager.ShowRavenNativeAd ();
		AdsManager.ShowNativeAd (SequenceID);
	}

	private void InitializeScene ()
	{
		FadeDuration = GDKSettings.GetFadeDuration ();
		LoadingBar.fillAmount = 0;
		if (GameManager.Instance.IsSFXControllerAvailable ())
			GDK_SFXController.Instance.PlayMusicLoop (SoundType.MenusMusic);
	}

	void Update ()
	{
		// Async stays null during DelayTime, so the bar stays at 0 until the load begins.
		if (Async != null && !Async.isDone) {
			// Bar follows real progress up to 0.8, then eases to 1 at five times the rate
			// regardless of progress; a full bar waits here until the load reaches 0.9.
			if (LoadingBar.fillAmount < 0.8f) {
				LoadingBar.fillAmount = Mathf.Lerp (LoadingBar.fillAmount, Async.progress, Time.deltaTime);
			} else if (LoadingBar.fillAmount >= 0.8f && (LoadingBar.fillAmount != 1 || !LevelLoadComplete)) {
				LoadingBar.fillAmount = Mathf.Lerp (LoadingBar.fillAmount, 1f, Time.deltaTime * 5f);
				// LevelLoadComplete is set before the coroutine starts, so activation runs once
				// even though Update keeps running.
				if (LoadingBar.fillAmount >= 0.98f && Async.progress >= 0.9f && !LevelLoadComplete) {
					LevelLoadComplete = true;
					StartCoroutine (ActivateLevel ());
				}
			}
		}
	}

	private IEnumerator StartLevelLoad(){
		yield return new WaitForSeconds (DelayTime);
		Async = SceneManager.LoadSceneAsync (GameManager.Instance.NextSceneToLoad.ToString());
		// With activation held back, progress stops at 0.9 and isDone stays false, which keeps
		// Update animating until ActivateLevel releases it.
		Async.allowSceneActivation = false;
		yield return Async;
	}


	private IEnumerator ActivateLevel(){
		if(GameManager.Instance.NextSceneToLoad.Equals(Scenes.GamePlay)){
			if (GameManager.Instance.IsSFXControllerAvailable ())
				GDK_SFXController.Instance.CrossFadeMusicLoop (SoundType.GamePlayMusic);
		}
		Fader.Instance.FadeIn (FadeDuration);
		// The extra 0.2 seconds beyond the fade duration come before activation is released.
		yield return new WaitForSeconds (FadeDuration + .2f);
		Async.allowSceneActivation = true;
		AdsManager.HideRavenNativeAd ();
		Fader.Instance.FadeOut (FadeDuration);
	}

	#endregion
}
