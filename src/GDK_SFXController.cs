using UnityEngine;
using System.Collections;

#region GDK_SFXController Class
/// <summary>
/// Sound controller for all SFX. 
/// This uses an event system.
/// When a sound is needed. All we have to do is call that instance of this script and pass in the needed audio clip and the controller method. Everything else is handled automatically.
/// Make sure you add both the GDK_GameManager and the GDK_SFXController to the beginning of your first scene. 
/// </summary>
public class GDK_SFXController : MonoBehaviour {

	/// <summary>
	/// Other scripts reach the sound controller through this; GameManager.IsSFXControllerAvailable
	/// is checked before use.
	/// </summary>
	public static GDK_SFXController Instance { get; private set;}

	[SerializeField] [Sirenix.OdinInspector.FoldoutGroup("BGMusic/Background Music")] [Sirenix.OdinInspector.VerticalGroup("BGMusic", PaddingTop=5)]
	AudioClip GameSplash;
	[SerializeField] [Sirenix.OdinInspector.FoldoutGroup("BGMusic/Background Music")]
	AudioClip MenusMusic;
	[SerializeField] [Sirenix.OdinInspector.FoldoutGroup("BGMusic/Background Music")]
	AudioClip GamePlayMusic;

	[Sirenix.OdinInspector.BoxGroup("BGMusic/Background Music/Music Volumes")]
	[SerializeField] [Range(0.0f, 1.0f)]
	float MenusMusicVolume;
	[Sirenix.OdinInspector.BoxGroup("BGMusic/Background Music/Music Volumes")]
	[SerializeField] [Range(0.0f, 1.0f)]
	float GamePlayVolume;

	[SerializeField] [Sirenix.OdinInspector.FoldoutGroup("GamePlay/GamePlay SFX")] [Sirenix.OdinInspector.VerticalGroup("GamePlay", PaddingTop = 5)]
    AudioClip LevelComplete;
    [SerializeField] [Sirenix.OdinInspector.FoldoutGroup("GamePlay/GamePlay SFX")]
    AudioClip LevelFailed;
    [SerializeField] [Sirenix.OdinInspector.FoldoutGroup("GamePlay/GamePlay SFX")]
    AudioClip CountDown;

    [SerializeField] [Sirenix.OdinInspector.FoldoutGroup("UI/UI SFX")] [Sirenix.OdinInspector.VerticalGroup("UI", PaddingTop=5)]
    AudioClip ButtonPress;
	[SerializeField] [Sirenix.OdinInspector.FoldoutGroup("UI/UI SFX")]
	AudioClip VirtualItemPurchase;
	[SerializeField] [Sirenix.OdinInspector.FoldoutGroup("UI/UI SFX")]
	AudioClip CurrencyItemPurchase;

	[SerializeField] [Sirenix.OdinInspector.FoldoutGroup("AudioSources/Audio Sources")] [Sirenix.OdinInspector.VerticalGroup("AudioSources", PaddingTop=5)]
	AudioSource BGAudioSource;
	[SerializeField] [Sirenix.OdinInspector.FoldoutGroup("AudioSources/Audio Sources")]
	AudioSource SFXAudioSource;

	[SerializeField] [Sirenix.OdinInspector.VerticalGroup("SFXSettings", PaddingTop = 5)] [Sirenix.OdinInspector.BoxGroup("SFXSettings/SFX Settings")][Range(0,2)]
	float SoundFadeDuration=.5f;

	[SerializeField] [Sirenix.OdinInspector.FoldoutGroup("AudioMixer/Audio Mixers")] [Sirenix.OdinInspector.VerticalGroup("AudioMixer", PaddingTop=5)]
	UnityEngine.Audio.AudioMixer SoundMixer;

	bool Initialized;

	float tempMusicVolume;	//store the value of the MusicVolume when changing the volume on runtime
	float tempSFXVolume;	//store the value of the SFXVolume when changing the volume on runtime

	#region UnityMethods
	void Awake(){
		if (Instance != null) {
			DestroyImmediate (this.gameObject);
			return;
		}

		Instance = this;
		DontDestroyOnLoad (this.gameObject);
	}

	void Start () {
        // Game initialization is driven from here, so this controller must be in the first scene
        // for the game to start.
        GameManager.Instance.InitializeGame();

		// Mixer values are applied in Start, not Awake, because AudioMixer.SetFloat does not take
		// effect reliably during Awake.
		LoadDefaultVolumes ();
	}
	#endregion

	#region Music
	/// <summary>
	/// Plays the music loop
	/// </summary>
	/// <param name="audioType"></param>
	public void PlayMusicLoop(SoundType audioType)
    {
		switch (audioType) {

		case SoundType.MenusMusic:

			// Menu music starts only once until StopMusicLoop or a crossfade to gameplay clears
			// Initialized, so returning to menus does not restart the track.
			if (!Initialized) {
				Initialized = true;
				BGAudioSource.volume = MenusMusicVolume;
				BGAudioSource.clip = MenusMusic;
				BGAudioSource.Play ();
			}
			break;

		case SoundType.GamePlayMusic:
			// Gameplay music keeps whatever volume the source last had; MenusMusicVolume from a
			// previous menu start is not reset.
			BGAudioSource.clip = GamePlayMusic;
			BGAudioSource.Play ();
			break;
		}
    }

	/// <summary>
	/// Pauses the music
	/// </summary>
	public void PauseMusicLoop()
    {
		BGAudioSource.Pause ();
	}

	/// <summary>
	/// Resums the music.
	/// </summary>
	public void ResumMusicLoop()
	{
		BGAudioSource.UnPause ();
	}

	/// <summary>
	/// Stops the music loop
	/// </summary>
	public void StopMusicLoop()
    {
		Initialized = false;
		BGAudioSource.Stop ();
	}

	/// <summary>
	/// Cross fades the music loop to a new AudioClip.
	/// </summary>
	/// <param name="audioType"></param>
	public void CrossFadeMusicLoop(SoundType audioType)
	{
        AudioClip audio = null;

        switch (audioType) {

		case SoundType.MenusMusic:
				audio = MenusMusic;
			break;

		case SoundType.GamePlayMusic:
			// Clearing the flag lets a later PlayMusicLoop(MenusMusic) restart menu music after
			// gameplay.
			Initialized = false;
			audio = GamePlayMusic;
			break;
		}

        // An audio type other than the two music types fades out to a null clip, leaving silence.
        StartCoroutine(FadeSwitchAudio(SoundFadeDuration, FadeType.Out, audio));
	}

	/// <summary>
	/// Method to fade switch audio when crossfading clips.
	/// </summary>
	/// <param name="timer"></param>
	/// <param name="fadeType"></param>
	/// <param name="audio"></param>
	IEnumerator FadeSwitchAudio(float timer, FadeType fadeType, AudioClip audio)
	{
		// Fade-out goes from the current volume to silence and fade-in from 0 to the new clip's
		// volume.
		float start = fadeType == FadeType.In ? 0f : BGAudioSource.volume;
		float end = fadeType == FadeType.Out ? 0f : (audio == MenusMusic ? MenusMusicVolume : GamePlayVolume);

		float i = 0.0f;
        // With SoundFadeDuration 0.5, step is 2, so each leg lasts about half a second of unscaled
        // time; a zero duration makes step infinite and the leg ends after one frame.
        float step = 1f / timer;

        while (i <= 1.0f) {
            // Unscaled time keeps the fade running while the game is paused with timeScale 0.
            i += step * Time.unscaledDeltaTime;
            BGAudioSource.volume = Mathf.Lerp(start, end, i);
            yield return new WaitForSecondsRealtime(step * Time.unscaledDeltaTime);
        }

        //Play the next audio clip after fading out
        if(fadeType.Equals(FadeType.Out))
        {
            BGAudioSource.clip = audio;
            BGAudioSource.Play();

            // The fade-in is a separate coroutine; starting another crossfade before it ends lets
            // two fades write the volume at once.
            StartCoroutine(FadeSwitchAudio(SoundFadeDuration, FadeType.In, audio));
        }
	}
	#endregion

	#region UI SFX
	public void PlaySingleSFX(SoundType audioType)
	{
		switch (audioType) {

        case SoundType.GameSplash:
            SFXAudioSource.clip = GameSplash;
            break;

		case SoundType.LevelComplete:
			SFXAudioSource.clip = LevelComplete;
			break;

        case SoundType.LevelFailed:
            SFXAudioSource.clip = LevelFailed;
            break;

        case SoundType.ButtonPressed:
			SFXAudioSource.clip = ButtonPress;
			break;

        case SoundType.CountDown:
            SFXAudioSource.clip = CountDown;
            break;

        case SoundType.CurrencyItemPurchase:
			SFXAudioSource.clip = CurrencyItemPurchase;
			break;

		case SoundType.VirtualItemPurchased:
			SFXAudioSource.clip = VirtualItemPurchase;
			break;
		}

		// One shared source plays every effect, so a new effect cuts off the one still playing.
		SFXAudioSource.Play ();
	}
	#endregion

	#region Sound Settings
	/// <summary>
	/// Sets the music volume value on runtime.
	/// </summary>
	/// <param name="volume">Volume.</param>
	public void SetMusicVolume(float volume){
		// The name must match a parameter exposed on the mixer; values are in decibels as the
		// mixer defines them, not 0 to 1.
		SoundMixer.SetFloat ("MusicVolume", volume);
	}

	/// <summary>
	/// Sets the SFX volume value on runtime.
	/// </summary>
	/// <param name="volume">Volume.</param>
	public void SetSFXVolume(float volume){
		SoundMixer.SetFloat ("SFXVolume", volume);
	}

	/// <summary>
	/// Loads the default volume values.
	/// </summary>
	public void LoadDefaultVolumes(){
		SoundMixer.SetFloat ("MusicVolume", SaveData.Instance.MusicVolume);
		SoundMixer.SetFloat ("SFXVolume", SaveData.Instance.SFXVolume);
	}
	#endregion

    #region Private Methods
    /// <summary>
    /// Fade types for music crossfading
    /// </summary>
    private enum FadeType
    {
        In,
        Out
    }
    #endregion
}
#endregion
