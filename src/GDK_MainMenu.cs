/*
 * Drives the main menu scene. Awake initializes the game through GameManager and sets up this
 * scene's ads, and Start hides the settings and exit panels, starts the menu music and decides
 * whether the buy-all button shows. Button handlers open and close panels, share, rate, open
 * links, start purchases and reset progress, and most of them play a click sound first. Both play
 * handlers record the game mode and start scene in GameManager. LoadNextScene then picks the
 * target scene from that mode and fades to it, optionally through the loading screen.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.UI;
using ControlFreak2;
using BrireLio.EasyMonetizer;
using DG.Tweening;

public class GDK_MainMenu : MonoBehaviour
{
    #region MainMenu
    [BoxGroup("MainMenu/Scene Settings")]
    [SerializeField, VerticalGroup("MainMenu", PaddingTop = 5f, PaddingBottom = 5f)]
    Scenes NextScene;

    [BoxGroup("MainMenu/Scene Settings"),SerializeField]
    bool EnableLoadingScreen;

    [SerializeField, BoxGroup("MainMenu/Scene Settings")]
    bool EnableSurvivalMode;

    [BoxGroup("MainMenu/Scene Settings")]
    [ShowIf("EnableSurvivalMode"), SerializeField]
    Scenes SurvivalModeScene;

    [SerializeField, BoxGroup("MainMenu/Share Settings"), MultiLineProperty(3)]
    string ShareMessage;

    [FoldoutGroup("UI References")]
    [SerializeField]
    GameObject SettingsScreen;

    [FoldoutGroup("UI References"), SerializeField]
    GameObject ExitScreen;

    /// <summary>
    /// StartLoadNextScene is set once a scene load begins and is never cleared here, so extra taps
    /// on a play button during the fade are ignored.
    /// </summary>
    bool EnableAd, StartLoadNextScene;
    int SequenceID;
    AdTypes AdType;
    Scenes CurrentScene;
    #endregion

    #region FUNCTIONS    

    /// <summary>
    /// Awake runs before Start, so the game is initialized and InitializeAds has set CurrentScene
    /// before Start reports the scene load event with it.
    /// </summary>
    private void Awake()
    {
        GameManager.Instance.InitializeGame();
        InitializeAds();
    }

    void Start()
    {
        InitializeScene();

        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlayMusicLoop(SoundType.MenusMusic);
        }

        AdsManager.SceneLoadEvent(CurrentScene.ToString());

        // The buy-all button shows only when BuyAllInapps and AllLevelsLock are both true;
        // BuyAllInapps below clears the first flag and hides it.
        if(SaveData.Instance.BuyAllInapps && SaveData.Instance.AllLevelsLock)
        {
            BuyAllButton.SetActive(true);
        }
        else
        {
            BuyAllButton.SetActive(false);
        }

        
    }

    private void Update()
    {
        // This limits the Escape handling to Android; on other platforms the key does nothing
        // here.
        if (Application.platform.Equals(RuntimePlatform.Android))
        {
           // GetKeyDown is true only on the frame the key goes down, so a held key opens the exit
           // screen once.
           if(CF2Input.GetKeyDown(KeyCode.Escape))
            {
                OpenExitScreen();                
            }
        }
    }

    void InitializeAds()
    {
        CurrentScene = Scenes.MainMenu;

        AdType = GDKSettings.GetCurrentSceneAdType(CurrentScene);
        SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
        EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);

        if (GDKSettings.IsAdvertisementsEnabled() && EnableAd)
        {
            AdsManager.ShowIcon();
        }

        // No ad is shown on the first main-menu visit after launch; the flag is cleared so later
        // returns to this scene call ShowAds.
        if (GameManager.Instance.FirstLaunch)
        {
            GameManager.Instance.FirstLaunch = false;
        }
        else
        {
            AdsManager.ShowAds(SequenceID, EnableAd, AdType, CurrentScene);
        }
    }

    void InitializeScene()
    {
        // Replaces the 0.5 second default with the configured fade time before any scene change
        // uses it.
        FadeDuration = GDKSettings.GetFadeDuration();

        SettingsScreen.SetActive(false);
        ExitScreen.SetActive(false);
    }

    public void PlayLevelsMode()
    {
        if (!StartLoadNextScene)
        {
            ButtonPressed();

            StartLoadNextScene = true;

            GameManager.Instance.SessionStartScene = CurrentScene;
            GameManager.Instance.CurrentGameMode = GameMode.LevelMode;

            LoadNextScene();
        }
    }

    public void PlaySurvivalMode()
    {
        if (!StartLoadNextScene)
        {
            ButtonPressed();

            StartLoadNextScene = true;

            GameManager.Instance.SessionStartScene = CurrentScene;
            GameManager.Instance.CurrentGameMode = GameMode.SurvivalMode;
            LoadNextScene();
        }
     }

    public void ShareGame()
    {
        string StoreName = string.Empty;
        // Picks the store name for the share text; for example, a non-Amazon device gives the
        // product name, " - Google Play Store", a newline, then ShareMessage.
        if (GDKSettings.IsAmazonDevice())
        {
            StoreName = "Amazon AppStore";
        }
        else
        {
            StoreName = "Google Play Store";
        }

        ShareSheet share = new ShareSheet();
        share.Text = Application.productName + " - " + StoreName + "\n" + ShareMessage;
        share.URL = GDKSettings.GetRateUsURL();

        // Anchors the native share popover at the last touch point before the sheet opens.
        NPBinding.UI.SetPopoverPointAtLastTouchPosition();
        NPBinding.Sharing.ShowView(share, FinishedSharing);
    }

    void FinishedSharing(eShareResult _result)
    {
        // Any result other than CANCELLED shows the thank-you alert.
        if (!_result.Equals(eShareResult.CANCELLED))
        {           
            NPBinding.UI.ShowAlertDialogWithSingleButton("Share Successfull", "Thank you for sharing our game.", "Ok", null);
        }
    }

    public void OpenSettingsScreen()
    {
        ButtonPressed();
        SettingsScreen.SetActive(true);
    }

    public void CloseSettingsScreen()
    {
        ButtonPressed();
        SettingsScreen.SetActive(false);
    }

    public void OpenExitScreen()
    {
        ButtonPressed();
        ExitScreen.SetActive(true);
    }

    public void CloseExitScreen()
    {
        ButtonPressed();
        ExitScreen.SetActive(false);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void PrivacyDialogue()
    {
        EasyMonetizer.Instance.ShowConsentDialogue();
    }

    public void OpenMoreGames()
    {
        ButtonPressed();
        Application.OpenURL(GDKSettings.GetMoreFunURL());
    }

    public void RateGame()
    {
        // Non-Amazon devices get the native review prompt, and Amazon devices open the rate URL
        // instead.
        if (!GDKSettings.IsAmazonDevice())
        {
            NPBinding.Utility.RateMyApp.AskForReviewNow();
        }
        else
        {           
            Application.OpenURL(GDKSettings.GetRateUsURL());
        }
    }

    public void LikeUs()
    {
        Application.OpenURL(GDKSettings.GetFacebookURL());
    }

    public void RemoveAds()
    {
        ButtonPressed();

            GDK_InAppController.Instance.BuyInAppProduct(0);
    }

    public void RestorePurchases()
    {
        ButtonPressed();

            GDK_InAppController.Instance.RestorePurchases();
    }

    public void ResetGame()
    {
        // The steps run in order: drop the current instance, delete the stored progress, put a
        // fresh SaveData in place, and only then call LoadProgress.
        SaveData.Instance = null;
        GDK_SaveLoad.DeleteProgress();
        SaveData.Instance = new SaveData();
        GDK_SaveLoad.LoadProgress();
    }

    void ButtonPressed()
    {
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
        }
    }

    void LoadNextScene()
    {
        // LoadScene starts as NextScene, so a game mode matching neither case below also goes to
        // NextScene.
        Scenes LoadScene = NextScene;

        switch (GameManager.Instance.CurrentGameMode)
        {
            case GameMode.LevelMode:
                LoadScene = NextScene;
                break;
            case GameMode.SurvivalMode:
                LoadScene = SurvivalModeScene;
                break;
        }

        // With the loading screen on, the real target is stored in GameManager.NextSceneToLoad and
        // the LoadingScreen scene is loaded instead. Either way, the scene is loaded by its enum
        // member's name.
        if (EnableLoadingScreen)
        {
            GameManager.Instance.NextSceneToLoad = LoadScene;
            Fader.Instance
                .FadeIn(FadeDuration)
                .LoadLevel(Scenes.LoadingScreen.ToString())
                .FadeOut(FadeDuration);
        }
        else
        {
            Fader.Instance
                .FadeIn(FadeDuration)
                .LoadLevel(LoadScene.ToString())
                .FadeOut(FadeDuration);
        }
    }

    float FadeDuration = 0.5f;//default

    #endregion

    #region Buy All InApps
    public GameObject BuyAllButton;

    public void PurchaseAllInApps()
    {
        ButtonPressed();
        GDK_InAppController.Instance.BuyInAppProduct(2);
    }

    /// <summary>
    /// Clears the buy-all flag and hides the button, the reverse of the check in Start.
    /// </summary>
    public void BuyAllInapps()
    {
        SaveData.Instance.BuyAllInapps = false;
        BuyAllButton.SetActive(false);
    }
    #endregion
}
