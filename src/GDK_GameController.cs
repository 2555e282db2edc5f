using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;
using UnityEngine.UI;
using BrireLio.EasyMonetizer;
using BrireLio.GameDevKit.GameController;

public class GDK_GameController : MonoBehaviour
{
    #region Scene Settings
    [BoxGroup("GameController/Scene Settings")]
    [VerticalGroup("GameController", PaddingTop = 5f)]
    [SerializeField]
    private Scenes PreviousScene; // Previous scene to load 

    [BoxGroup("GameController/Scene Settings")]
    [SerializeField]
    private Scenes NextScene; // Next scene to load 

    [BoxGroup("GameController/Scene Settings")]
    [SerializeField]
    private bool EnableLoadingScreen; // Enable loading screen while loading scenes
    #endregion

    #region Debug
    [FoldoutGroup("Debug/Debug Information")]
    [Title("Mode Info", null, TitleAlignments.Left, true, true)]
    [SerializeField]
    [VerticalGroup("Debug", PaddingTop = 5f)]
    private GameMode ModeType; // Current Game Mode

    [FoldoutGroup("Debug/Debug Information")]
    [Title("Level Info", null, TitleAlignments.Left, true, true)]
    [SerializeField]
    [CustomValueDrawer("TotalLevels")]
    private int StartLevel; // Level at which game will start

    [FoldoutGroup("Debug/Debug Information")]
    [Title("Player Info", null, TitleAlignments.Left, true, true)]
    [SerializeField]
    private bool DebugStartPlayer; // Enable this option to start level with a specific player

    [ShowIf("DebugStartPlayer", true)]
    [FoldoutGroup("Debug/Debug Information")]
    [CustomValueDrawer("TotalPlayers")]
    [SerializeField]
    private int StartPlayer; // Player with whom game will start

    [FoldoutGroup("Debug/Debug Information")]
    [Title("Timer Info", null, TitleAlignments.Left, true, true)]
    [FoldoutGroup("Debug/Debug Information")]
    [InlineButton("IncreaseTime")]
    [SerializeField]
    [DisableInEditorModeAttribute]
    private int LevelTime;
    [SerializeField]
    [FoldoutGroup("Debug/Debug Information")]
    [ReadOnlyAttribute]
    [Title("Objectives Info", null, TitleAlignments.Left, true, true)]
    private int TotalObjectives;
    [SerializeField]
    [ReadOnlyAttribute]
    [FoldoutGroup("Debug/Debug Information")]
    private int CompletedObjectives;
    [SerializeField]
    [FoldoutGroup("Debug/Debug Information")]
    [ReadOnlyAttribute]
    private int RemainingObjectives;
    #endregion
    #region UI
    [IndentAttribute(1)]
    [VerticalGroup("UI", PaddingTop = 5f)]
    [FoldoutGroup("UI/UI References")]
    [SerializeField]
    private GamePlayUI Interface; // Reference to game play UI variables

    #endregion

    #region Player Info
    [VerticalGroup("Player", PaddingTop = 5f)]
    [FoldoutGroup("Player/Player Settings")]
    [SerializeField]
    private bool DeactivateOnStart; // Enable this to deactivate Player
    [FoldoutGroup("Player/Player Settings")]
    [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false, ListElementLabelName = "GetPlayerName", ShowPaging = true, NumberOfItemsPerPage = 20)]
    [SerializeField]
    private PlayerAttributes[] Players; //Player whose level will be loaded
    #endregion

    #region Game Info
    [VerticalGroup("Level", PaddingTop = 5f)]
    [BoxGroup("Level/Game Levels/Brief", false)]
    [FoldoutGroup("Level/Game Levels")]
    [SerializeField]
    [Tooltip("Enable this option to show a briefing screen before the level starts.")]
    private bool EnableBriefing;

    [FoldoutGroup("Level/Game Levels")]
    [SerializeField]
    [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = true, ListElementLabelName = "GetLevelName", ShowPaging = true, NumberOfItemsPerPage = 20)]
    public LevelData[] Levels; // Levels whose data to refer
    #endregion

    #region Game Mode Survival
    [VerticalGroup("Survival", PaddingTop = 5f)]
    [BoxGroup("Survival/Survival Level/Brief", false)]
    [SerializeField]
    [Tooltip("Enable this option to show a briefing screen before the level starts.")]
    [FoldoutGroup("Survival/Survival Level")]
    private bool EnableSurvivalBriefing;
    [FoldoutGroup("Survival/Survival Level")]
    [SerializeField]
    [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false, ListElementLabelName = "GetLevelName", ShowPaging = true, NumberOfItemsPerPage = 20)]
    private LevelData SurvivalLevel;
    #endregion

    #region Reasons
    [VerticalGroup("Failure", PaddingTop = 5f)]
    [FoldoutGroup("Failure/Failure States")]
    public bool EnableReason; // Enable/Disable game over reason
    [FoldoutGroup("Failure/Failure States")]
    [ShowIf("EnableReason", true)]
    [Tooltip("Gameover information is optional. This will not appear if un-checked.")]
    public GameOverReason[] Reasons; // Gameover reason information
    #endregion

    #region Game Delay
    [VerticalGroup("Delay", PaddingTop = 5f)]
    [FoldoutGroup("Delay/Level End Delay")]
    public float GameWinDelay; // Delay related to game win

    [FoldoutGroup("Delay/Level End Delay")]
    public float GameLooseDelay; // Delay related to game loose
    #endregion

    private float FadeDuration = 0.5f;
    private int PlayableLevels = 10;
    private bool EnableAd; // Enable/Disable ad from editor
    private int SequenceID; // Ad sequence id
    private AdTypes AdType; // Ad type - random/interstitial/rewarded
    [HideInInspector]
    public int currentLevel; // Current Level count
    private int currentPlayer; // Current Level count

    int minutes; // Level time in minutes
    int seconds; // Level time in seconds
    string currentTime; // Current time
    int Rewardamount; // Reward amount
    private int ObjectiveMarkerCount; // Determine current level objective
    private GameObject MainPlayer; // Store game player
    private Scenes CurrentScene = Scenes.GamePlay; // Current scene enum
    private bool StartLoadNextScene = false; // Begin next scene Load
    public int [] ItemsCollection;
    public float [] ItmClctValues;
    public int[] StoreCollection;

    public Text PawnShopCoins;
    public Text StoreShopCoins;


    public int WeaponsToHave;

    public Image MasterMsgBrief;
    public Image MasterMsgMobile;

    public GameObject RewardedVideoButton;
    void IncreaseTime()
    {
        // Inspector button that adds 30 seconds to the running countdown while playing.
        LevelTime+= 30;
    }
    void Awake()
    {

        // Fixed sizes: 10 item slots and 20 store entries, all starting at 1.
        ItemsCollection = new int[10];
        ItmClctValues = new float[10];
        StoreCollection = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

        // Runs in Awake so GameManager is ready before any Start reads it.
        GameManager.Instance.InitializeGC();
    }

    void Start()
    {
      


        // Order matters here. InitializeLevel must set currentLevel and currentPlayer before
        // SpawnPlayers indexes with them, and SpawnPlayers runs after the mode is settled below.
        GameManager.Instance.InitializeGame();
        InitializeScene();
        InitializeLevel();
        InitializePlayers();

        // The inspector ModeType is applied only when play started directly in this scene.
        // Otherwise the mode chosen in earlier scenes stands.
        switch (GameManager.Instance.SessionStartScene)
        {
            case Scenes.GamePlay:
                GameManager.Instance.CurrentGameMode = ModeType;
                break;
            default:
                // No Code required here
                break;
        }
        SpawnPlayers();

        switch (GameManager.Instance.CurrentGameMode)
        {
            case GameMode.LevelMode:
                SetupCurrentLevel();
                ActivateCurrentLevel();
                break;
            case GameMode.SurvivalMode:
                ActivateSurvivalMode();
                break;
        }
          
        AdsManager.SceneLoadEvent(CurrentScene.ToString());

        PawnShopCoins.text = SaveData.Instance.Coins.ToString();
        StoreShopCoins.text = SaveData.Instance.Coins.ToString();

        // Seeds the weapon ownership list only on first run, with WeaponsToHave entries all set to
        // not owned.
        if (SaveData.Instance.Weapons.Count == 0)
        {
            for(int i= 0; i< WeaponsToHave; i++)
            {
                SaveData.Instance.Weapons.Add(false);
            }
        }

        GDK_SaveLoad.SaveProgress();

        // Uses Levels, which relies on currentLevel being 1-based and within range even in
        // survival mode.
        MasterMsgBrief.sprite = Levels[currentLevel - 1].MasterMsg;
        MasterMsgMobile.sprite = Levels[currentLevel - 1].MasterMsg;

        // Ad placement 0 is the same placement that WatchVideo shows. The button state is decided
        // once at Start and is not refreshed later.
        if (EasyMonetizer.Instance.IsRewardedVideoAvailable(0))
        {
            RewardedVideoButton.SetActive(true);
        }
        else
        {
            RewardedVideoButton.SetActive(false);
        }
    }

    /// <summary>
    /// The subscribe and unsubscribe pair keeps a destroyed controller from receiving reward
    /// callbacks after the scene changes.
    /// </summary>
    void OnEnable ()
    {
        EasyMonetizer.OnRewardedVideoCompleted += RewardedVideoCompleted;
    }

    void OnDisable()
    {
        EasyMonetizer.OnRewardedVideoCompleted -= RewardedVideoCompleted;
    }
    /* This function will-
     * Initialize required settings
     * Based on editor settings, setup banner and interstitial ads
     * Set Initial UI elements
     */
    void InitializeScene()
    {
        Time.timeScale = 1f;
        AdsManager.HideBanner();
        GameManager.Instance.CurrentGameState = GameState.None;

        CurrentScene = Scenes.GamePlay;

        PlayableLevels = GDKSettings.GetPlayableLevels();
        FadeDuration= GDKSettings.GetFadeDuration();
        AdType = GDKSettings.GetCurrentSceneAdType(CurrentScene);
        SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
        EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);
        AudioListener.pause = false;

        Interface.PauseScreen.SetActive(false);
        Interface.LevelBrief.SetActive(false);
        Interface.LevelFailed.SetActive(false);
        Interface.LevelComplete.SetActive(false);
        Interface.GameComplete.SetActive(false);
        Interface.RewardsPanel.SetActive(false);
        Interface.GameTimer.SetActive(false);
        Interface.ReasonPanel.SetActive(false);
    }

    /* This function will-
     * Activate survival mode relevant UI and gameplay elements
     * Setup Survival level mode before initiating game
     */
    void ActivateSurvivalMode()
    {
        EnableReason = false;
        Interface.ObjectiveText.transform.parent.gameObject.SetActive(false); // Deactivate Objectives UI
        TotalObjectives = SurvivalLevel.Objectives.Length;
        RemainingObjectives = TotalObjectives;
        CompletedObjectives = 0;
        GameManager.Instance.Objectives = TotalObjectives;
        // Survival time is in total seconds, the same as level mode. For example, 1:45 gives 105.
        LevelTime = (SurvivalLevel.Minutes * 60) + SurvivalLevel.Seconds;

        if (SurvivalLevel.EnableTimer)
        {
            Interface.GameTimer.SetActive(true);
            minutes = SurvivalLevel.Minutes;
            seconds = SurvivalLevel.Seconds;

            currentTime = string.Format("{0:00}:{1:00}", minutes, seconds);
            Interface.TimerText.text = currentTime;

            // The first tick runs at once, with zero delay, so the first displayed value is
            // already one second below the configured time when objectives are above 0.
            InvokeRepeating("GameTimer", 0.0f, 1f);
        }
        else
        {
            Interface.GameTimer.SetActive(false);
        }

        // Survival mode destroys every level object, so no level object stays in the scene.
        for (int i = 0; i < Levels.Length; i++)
        {
            Destroy(Levels[i].LevelObject); // Destroy unused levels
        }

        SurvivalLevel.LevelObject.SetActive(true); // Activate Survival Level

        if (SurvivalLevel.Items.Length > 0)
        {
            for (int i = 0; i < SurvivalLevel.Items.Length; i++)
            {
                SetObjectPosition(SurvivalLevel.Items[i].Item, SurvivalLevel.Items[i].SpawnPoint); // Set the position of the item in scene
            }
        }

        if (EnableSurvivalBriefing)
        {
            Interface.BriefingText.text = SurvivalLevel.LevelBrief;
            Interface.LevelBrief.SetActive(true);
            // A tiny but non-zero timeScale acts as a pause while the briefing is up.
            // HideLevelBrief sets it back to 1.
            Time.timeScale = 0.00001f;
            GameManager.Instance.CurrentGameState = GameState.GamePaused;
        }
    }

    /* This function will-
     * Setup the first level of the game
     */
    void InitializeLevel()
    {
        // This overwrites the inspector flag, so the StartPlayer branches below are never taken.
        DebugStartPlayer = false;
        if (Levels.Length > 0)
        {
            for (int i = 0; i < Levels.Length; i++)
            {
                Levels[i].LevelObject.SetActive(false);
            }

            // SurvivalLevel is hidden here whenever Levels is not empty. ActivateSurvivalMode
            // turns it back on when needed.
            SurvivalLevel.LevelObject.SetActive(false); 
            switch (GameManager.Instance.SessionStartScene)
            {
                case Scenes.SplashScreen:
                case Scenes.LoadingScreen:
                case Scenes.MainMenu:
                case Scenes.LevelSelection:
                    currentLevel = GameManager.Instance.CurrentLevel;
                    if (!DebugStartPlayer)
                    {
                        // currentLevel and currentPlayer are 1-based, and PlayerIndex is 0-based,
                        // hence the +1.
                        currentPlayer = Levels[currentLevel - 1].PrimaryPlayer.PlayerIndex+ 1;
                    }
                    else
                    {
                        currentPlayer = StartPlayer;
                    }
                    break;
                case Scenes.PlayerSelection:
                    currentLevel = GameManager.Instance.CurrentLevel;
                    currentPlayer = GameManager.Instance.CurrentPlayer;
                    break;
                case Scenes.GamePlay:
                    currentLevel = StartLevel;// Level at which to start game
                    if (!DebugStartPlayer)
                    {
                        currentPlayer = Levels[currentLevel - 1].PrimaryPlayer.PlayerIndex+ 1;
                    }
                    else
                    {
                        currentPlayer = StartPlayer;
                    }
                    break;
            }

            GameManager.Instance.CurrentLevel = currentLevel;

            StartLevel = currentLevel;
            StartPlayer = currentPlayer;
        }
        else
        {
            Debug.LogError("You have not defined any levels in the editor!");
        }
    }

    /* This function will-
     * Initialize player settings
     * Activate/Disable players as per the editor settings
     */
    void InitializePlayers()
    {
        if (Players.Length > 0)
        {
            for (int i = 0; i < Players.Length; i++)
            {
                if (DeactivateOnStart)
                {
                    Players[i].PlayerObject.SetActive(false);
                }
                
                Players[i].PlayerControls.alpha = 0f;
                Players[i].PlayerControls.interactable = false;
                Players[i].PlayerControls.blocksRaycasts = false;
            }
        }
        else if (Players.Length == 0)
        {
            Debug.LogError("No Players have been assigned in the inspector !");
        }
    }

    /* This function will-
     * Setup player and spawn it on the level based on the level settings
     */
    void SpawnPlayers()
    {
      
        // currentPlayer is 1-based, so it is valid when it is at most Players.Length.
        if (Players.Length > 0 && Players.Length >= currentPlayer)
        {
            // This checks the level's configured primary player rather than currentPlayer, which
            // can differ after player selection.
            if (Levels[currentLevel - 1].PrimaryPlayer.PlayerIndex >= 0 && Levels[currentLevel - 1].PrimaryPlayer.PlayerIndex < Players.Length)
            {
                if (GameManager.Instance.CurrentGameMode.Equals(GameMode.SurvivalMode))
                {
                    SetObjectPosition(Players[currentPlayer - 1].PlayerObject, SurvivalLevel.PrimaryPlayer.SpawnPoint); // Set palyer position in Survival Mode
                }
                else
                {
                    SetObjectPosition(Players[currentPlayer - 1].PlayerObject, Levels[currentLevel - 1].PrimaryPlayer.SpawnPoint); // Set palyer position in Level Mode
                }
                SwitchPlayer(currentPlayer, true);
            }

            if (GameManager.Instance.CurrentGameMode.Equals(GameMode.SurvivalMode))
            {
                if (SurvivalLevel.EnableSecondaryPlayers)
                {
                    if (SurvivalLevel.SecondaryPlayers.Length > 0) // Spawn all secondary players if in Survival Mode
                    {
                        for (int i = 0; i < SurvivalLevel.SecondaryPlayers.Length; i++)
                        {
                            // A secondary player with the same index as the primary is skipped and
                            // logged, so one object is never placed twice.
                            if (SurvivalLevel.SecondaryPlayers[i].PlayerIndex != SurvivalLevel.PrimaryPlayer.PlayerIndex)
                            {
                                if (SurvivalLevel.SecondaryPlayers[i].PlayerIndex < 0 || SurvivalLevel.SecondaryPlayers[i].PlayerIndex >= Players.Length)
                                {
                                    Debug.LogError("Player at Index->" + SurvivalLevel.SecondaryPlayers[i].PlayerIndex + " has not been assigned in the inspector !");
                                }
                                else
                                {
                                    SetObjectPosition(Players[SurvivalLevel.SecondaryPlayers[i].PlayerIndex].PlayerObject, SurvivalLevel.SecondaryPlayers[i].SpawnPoint); // Set palyer position in Survival Mode
                                }
                            }
                            else
                            {
                                Debug.LogError("Secondary player at Index->" + SurvivalLevel.SecondaryPlayers[i].PlayerIndex + " already specified as primary !");
                            }
                        }
                    }
                    else
                    {
                        Debug.LogWarning("You have not specified any secondary players for Level->" + currentLevel);
                    }
                }
            }
            else 
            {
                if (Levels[currentLevel - 1].EnableSecondaryPlayers)
                {
                    if (Levels[currentLevel - 1].SecondaryPlayers.Length > 0) // Spawn all secondary players
                    {
                        for (int i = 0; i < Levels[currentLevel - 1].SecondaryPlayers.Length; i++)
                        {
                            if (Levels[currentLevel - 1].SecondaryPlayers[i].PlayerIndex != Levels[currentLevel - 1].PrimaryPlayer.PlayerIndex)
                            {
                                if (Levels[currentLevel - 1].SecondaryPlayers[i].PlayerIndex < 0 || Levels[currentLevel - 1].SecondaryPlayers[i].PlayerIndex >= Players.Length)
                                {
                                    Debug.LogError("Player at Index->" + Levels[currentLevel - 1].SecondaryPlayers[i].PlayerIndex + " has not been assigned in the inspector !");

                                }
                                else
                                {
                                    SetObjectPosition(Players[Levels[currentLevel - 1].SecondaryPlayers[i].PlayerIndex].PlayerObject, Levels[currentLevel - 1].SecondaryPlayers[i].SpawnPoint); // Set secondary palyer position in Level Mode
                                }
                            }
                            else
                            {
                                Debug.LogError("Secondary player at Index->" + Levels[currentLevel - 1].SecondaryPlayers[i].PlayerIndex + " already specified as primary !");
                            }
                        }
                    }
                    else
                    {
                        Debug.LogWarning("You have not specified any secondary players for Level->" + currentLevel);
                    }
                }
            }
        }
        else if (Players.Length <= currentPlayer && Players.Length != 0)
        {
            Debug.LogError("Player->" + currentPlayer + " has not been assigned in the inspector !");
        }
    }

    /* This function will-
     * Switch between different players with different controls
     * PlayerIndex  = Index of Player Selected
     * DisableCurrentPlayer = Enable to deactivate current player
     */
    public void SwitchPlayer(int PlayerIndex, bool DisableCurrentPlayer = false)
    {
        // Only the upper bound is checked. Values below 1 are not caught here.
        if (PlayerIndex - 1 > Players.Length - 1)
        {
            Debug.LogError("Player at index-> " + PlayerIndex + " does not exist !");
        }
        else
        {
            if (MainPlayer != null)
            {
                // DeactivatePlayer hides MainPlayer only when the flag is set, and the index
                // argument is not used.
                DeactivatePlayer(currentPlayer, DisableCurrentPlayer); // Disable current player
            }

            // SwitchControls enables the controls of currentPlayer, so it is set to PlayerIndex
            // first.
            currentPlayer = PlayerIndex;
            SwitchControls(); // Switch Controls to current player

            ActivatePlayer(PlayerIndex); // Activate Player
        }
    }

    /* This function will-
     * Activate Player
     * PlayerIndex  = Index of Player Selected
     */
    void ActivatePlayer(int PlayerIndex)
    {
        MainPlayer = Players[PlayerIndex - 1].PlayerObject;
        MainPlayer.SetActive(true);
    }

    /* This function will-
     * Deactivate current player
     * isActive = Enable to deactivate current player
     */
    void DeactivatePlayer(int PlayerIndex, bool isActive)
    {
        if (isActive)
        {
            MainPlayer.SetActive(false);
        }
    }

    /* This function will-
     * Switch controls to the current player
     */
    void SwitchControls()
    {

        // All control groups are hidden before the current one is shown, so only one set of
        // controls ever takes input.
        for (int i = 0; i < Players.Length; i++)
        {
            Players[i].PlayerControls.alpha = 0;
            Players[i].PlayerControls.interactable = false;
            Players[i].PlayerControls.blocksRaycasts = false;
        }

        Players[currentPlayer - 1].PlayerObject.SetActive(true);
        Players[currentPlayer - 1].PlayerControls.alpha = 1;
        Players[currentPlayer - 1].PlayerControls.interactable = true;
        Players[currentPlayer - 1].PlayerControls.blocksRaycasts = true;

    }

    /* This function will-
     * Set up objectives, rewards, items for the level
     */
    void SetupCurrentLevel()
    {
        if (Levels[currentLevel - 1].Objectives.Length > 0)
        {
          
            for (int i = 0; i < Levels[currentLevel - 1].Objectives.Length; i++)
            {
                if (Levels[currentLevel - 1].Objectives[i].ObjectiveMarker != null)
                {
                    Levels[currentLevel - 1].Objectives[i].ObjectiveMarker.SetActive(false); // Deactivate Objective Marker for efficient level inspection
                }
                // An empty instruction only logs a warning. The level still runs with blank text.
                if (Levels[currentLevel - 1].Objectives[i].Instruction == string.Empty)
                {
                    Debug.LogWarning("Please write insctruction for Level->" + currentLevel + " Objective->" + (i + 1)+ " in the inspector !"); // Warning when Instruction is not defined !
                }
            }
        }
        else if (Levels[currentLevel - 1].Objectives.Length == 0)
        {
            Debug.LogError("No Objectives have been defined in the inspector !");
        }

        if (Levels[currentLevel - 1].Items.Length > 0)
        {
            for (int i = 0; i < Levels[currentLevel - 1].Items.Length; i++)
            {
                SetObjectPosition(Levels[currentLevel - 1].Items[i].Item, Levels[currentLevel - 1].Items[i].SpawnPoint); // Set the position of the item in scene
            }
        }

        // Rewards that are enabled but have no entries are logged here, and GiveRewards logs again
        // at the end.
        if (Levels[currentLevel - 1].EnableRewards && Levels[currentLevel - 1].LevelRewards.Length == 0)
        {
            Debug.LogError("No Rewards have been defined in the inspector !");
        }
    }

    /* This function will-
     * Set Object position based on the transform wrt to level settings
     * Object   = Object whose position to change
     * Position = Object position
     */
    void SetObjectPosition(GameObject Object, Transform Position)
    {
        Object.transform.position = Position.position;
        Object.transform.rotation = Position.rotation;
    }

    /* This function will-
     * Activate only the level to play as specified by level manager
     * Destroy all unused levels
     */
    void ActivateCurrentLevel()
    {
        for (int i = 0; i < Levels.Length; i++)
        {
            if (i == currentLevel - 1)
            {
                Levels[i].LevelObject.SetActive(true);  // Activate the current level to play
            }
            else
            {
                Destroy(Levels[i].LevelObject); // Destroy all unused levels
            }
            // Each level's primary spawn-point parent is destroyed, the kept level included. This
            // has to run after SpawnPlayers has used the spawn transform.
            Destroy(Levels[i].PrimaryPlayer.SpawnPoint.parent.gameObject); // Destroy all spawn positions of primary player
        }

        TotalObjectives = Levels[currentLevel - 1].Objectives.Length;
        RemainingObjectives = TotalObjectives;
        CompletedObjectives = 0;
        GameManager.Instance.Objectives = TotalObjectives;
        // LevelTime holds total seconds. For example, Minutes 2 and Seconds 30 give 150.
        LevelTime = (Levels[currentLevel - 1].Minutes * 60) + Levels[currentLevel - 1].Seconds;

        if (Levels[currentLevel - 1].EnableTimer)
        {
            Interface.GameTimer.SetActive(true);
            minutes = Levels[currentLevel - 1].Minutes;
            seconds = Levels[currentLevel - 1].Seconds;

            currentTime = string.Format("{0:00}:{1:00}", minutes, seconds);
            Interface.TimerText.text = currentTime;

            // The first tick fires immediately, so the timer drops one second at the start.
            // LevelStatusVerified's CancelInvoke is what stops it.
            InvokeRepeating("GameTimer", 0.0f, 1f);
        }
        else
        {
            Interface.GameTimer.SetActive(false);
        }

        if (Levels[currentLevel - 1].Objectives.Length > 0)
        {
            ActivateObjective();
        }
    }

    /* This function will-
     * Activate level objective and show its marker 
     * Deactivate previous objective and its marker
     * Show level complete ui when all objectives are completed
    */
    void ActivateObjective()
    {
        // Count 0 is the first objective, and only its marker is shown. Count equal to Length
        // means all objectives are done, so only the last marker is hidden and no instruction is
        // shown, because ObjectiveInstruction would index past the end. Any other count hides the
        // previous marker and shows the current one.
        if (ObjectiveMarkerCount == 0)
        {
            if (Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount].ObjectiveMarker != null)
            {
                Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount].ObjectiveMarker.SetActive(true);
            }
            ObjectiveInstruction();
        }
        else if (ObjectiveMarkerCount == Levels[currentLevel - 1].Objectives.Length)
        {
            if (Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount - 1].ObjectiveMarker != null)
            {
                Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount - 1].ObjectiveMarker.SetActive(false);
            }
        }
        else
        {
            if (Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount - 1].ObjectiveMarker != null)
            {
                Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount - 1].ObjectiveMarker.SetActive(false);
            }

            if (Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount].ObjectiveMarker != null)
            {
                Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount].ObjectiveMarker.SetActive(true);
            }

            ObjectiveInstruction();
        }
    }

    /* This function will-
     * Show objective instructions on the screen 
     * Briefing text will be shown only one time at the beginning of the level
    */
    void ObjectiveInstruction()
    {
        Interface.ObjectiveText.text = Levels[currentLevel - 1].Objectives[ObjectiveMarkerCount].Instruction;
        // ObjectiveMarkerCount is incremented only here. It is the index of the next objective to
        // show, and ActivateObjective reads it to decide which marker to turn on or off.
        ObjectiveMarkerCount++;

        if (EnableBriefing && CompletedObjectives == 0)
        {
                // Disabling the text before setting it avoids a bounds error when best fit is
                // used. Keep this order: disable first, set the text, then enable it again so the
                // brief is seen.
                Interface.BriefingText.enabled = false; // This line avoid unity NanBounds error while setting text in the highlight stage. Use it only when BestFitMode is set to Unity
            Interface.BriefingText.text = Levels[currentLevel - 1].LevelBrief; // Need to be set Here for the Nan Exception
            Interface.BriefingText.enabled = true;
            Interface.LevelBrief.SetActive(true);
            // Pauses the game with a near-zero timeScale while the briefing shows. It applies only
            // when CompletedObjectives is 0, so it runs once per level at the first objective.
            Time.timeScale = 0.00001f;
            GameManager.Instance.CurrentGameState = GameState.GamePaused;
        }
    }

    /* This function will-
     * Show in-game timer on the screen for current level
     * Convert level time from seconds to mins and secs
     * Set timer text color to red for last 15 seconds
     * Invoked only if timer for the level is enabled
     */
    void GameTimer()
    {
        // Because of the "||", this condition holds for every state, since no state equals both
        // GamePaused and GameLoose. The countdown therefore goes on ticking while paused, and only
        // the near-zero Time.timeScale slows the InvokeRepeating calls down.
        if (!GameManager.Instance.CurrentGameState.Equals(GameState.GamePaused) || !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
        {
            // LevelTime >= 0 lets the counter step from 0 down to -1 on the tick after reaching
            // zero. Once objectives reach 0 or the game is lost, the displayed time stays frozen.
            if (LevelTime >= 0 && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose) && GameManager.Instance.Objectives > 0)
            {
                LevelTime--;
            }
            // Rebuilds mm:ss from the remaining seconds. For example, 95 gives minutes 1 and
            // seconds 35, shown as "01:35".
            minutes = LevelTime / 60;
            seconds = LevelTime % 60;
            currentTime = string.Format("{0:00}:{1:00}", minutes, seconds);
            Interface.TimerText.text = currentTime;

            // The last 15 seconds, from 15 down to 1, turn the text red and play the countdown
            // sound on every tick. The colour is never set back within this scene.
            if (LevelTime <= 15 && LevelTime > 0)
            {
                Interface.TimerText.color = Color.red;
                if (GameManager.Instance.IsSFXControllerAvailable())
                {
                    GDK_SFXController.Instance.PlaySingleSFX(SoundType.CountDown);
                }
            }
            else if (LevelTime == 0 && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose) && GameManager.Instance.Objectives > 0)
            {
                switch (GameManager.Instance.CurrentGameMode)
                {
                    case GameMode.LevelMode:
                        GameManager.Instance.GameLoose(0);
                        break;
                    case GameMode.SurvivalMode:
                        GameManager.Instance.ObjectiveComplete();
                        break;
                }

            }
        }
    }

    /* This function will-
     * Verify the status of the current level
     * ReasonIndex = Index at which reason for failure is specified grom the inspector
     */
    public void CheckLevelStatus(int ReasonIndex = 0)
    {
        // CompletedObjectives is capped at TotalObjectives, so an extra call never indexes past
        // the objectives array. The OnObjectiveComplete event of the objective being completed
        // fires before the count advances.
        if (CompletedObjectives != TotalObjectives)
        {
            // In survival mode the objective completed is the survival level's.
            LevelData level = IsSurvivalMode() ? SurvivalLevel : Levels[currentLevel - 1];
            if (level.Objectives[CompletedObjectives].OnObjectiveComplete != null)
            {
                level.Objectives[CompletedObjectives].OnObjectiveComplete.Invoke();
            }


            CompletedObjectives++;
        }

        // A loss is checked first, so it takes precedence over objective progress on the same
        // call.
        if (GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
        {
            if (EnableReason)
            {
                SetGameOverReason(ReasonIndex);
            }

            if (GameManager.Instance.IsSFXControllerAvailable())
            {
                GDK_SFXController.Instance.StopMusicLoop();
                GDK_SFXController.Instance.PlaySingleSFX(SoundType.LevelFailed);
            }

            StartCoroutine(LevelStatusVerified());
        }
        else if (GameManager.Instance.Objectives > 0 && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
        {
            RemainingObjectives = GameManager.Instance.Objectives;
            if (Levels[currentLevel - 1].Objectives.Length != 0)
            {
                ActivateObjective();
            }
            else
            {
                Debug.LogWarning("No Objectives have been defined in the inspector !");
            }
        }
        else if (GameManager.Instance.Objectives == 0 && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
        {
            RemainingObjectives = GameManager.Instance.Objectives;
            if (Levels[currentLevel - 1].Objectives.Length != 0)
            {
                ActivateObjective();
            }
            else
            {
                Debug.LogWarning("No Objectives have been defined in the inspector !");
            }

            if (Levels[currentLevel - 1].EnableRewards)
            {
                GiveRewards();
            }

            if (GameManager.Instance.IsSFXControllerAvailable())
            {
                GDK_SFXController.Instance.StopMusicLoop();
                GDK_SFXController.Instance.PlaySingleSFX(SoundType.LevelComplete);
            }

            StartCoroutine(LevelStatusVerified());
        }
    }

    /* This function will-
     * Check the status of the level after completion
     * Invoke relevant UI on level status
     * Based on editor settings, level rewards will be generated
     * Show either ad or loading screen based on the status of level
     * 
     */
    IEnumerator LevelStatusVerified()
    {
        // Stops the repeating GameTimer, so the clock cannot trigger a second loss or completion
        // after the level has ended.
        CancelInvoke();
        if (GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
        {
            yield return new WaitForSeconds(GameLooseDelay);
            Interface.LevelFailed.SetActive(true);
            AdsManager.LevelFailedEvent(currentLevel);

        }
        else
        {
            // Progress is saved before the win delay, so it is kept even if the scene is left
            // during the delay.
            UpdateLevel();
            yield return new WaitForSeconds(GameWinDelay);
            // The final playable level, from GDKSettings, shows the game-complete screen instead
            // of the level-complete screen. LoadNextLevel also uses the same comparison.
            if (currentLevel == PlayableLevels)
            {
                Interface.GameComplete.SetActive(true);
            }
            else
            {
                Interface.LevelComplete.SetActive(true);
            }

            AdsManager.LevelCompletedEvent(currentLevel);
        }

        if (GameManager.Instance.CurrentGameMode.Equals(GameMode.LevelMode))
        {
            if (Levels[currentLevel - 1].EnableRewards && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
            {
                Interface.RewardsPanel.SetActive(true);
            }
            else
            {
                Interface.RewardsPanel.SetActive(false);
            }
        }
        else if (GameManager.Instance.CurrentGameMode.Equals(GameMode.SurvivalMode))
        {
            // Survival always ends on the game-complete screen, so it overrides what the branch
            // above set.
            Interface.GameComplete.SetActive(true);
            Interface.LevelComplete.SetActive(false);
            if (SurvivalLevel.EnableRewards)
            {
                Interface.RewardsPanel.SetActive(true);
            }
            else
            {
                Interface.RewardsPanel.SetActive(false);
            }
        }
        yield return new WaitForSeconds(0.5f); // Allow sometime for effects to complete
        // A small non-zero timeScale still lets time advance very slowly. The scene loaders set
        // timeScale back to 1.
        Time.timeScale = 0.001f; // Stop all physics from running
        AdsManager.ShowAdvertisement(SequenceID, CurrentScene.ToString());
    }

    /* This function will-
     * Generate level rewards
     * Calculate rewards based on editor settings  
     */
    void GiveRewards()
    {
        if (Levels[currentLevel - 1].LevelRewards.Length > 0)
        {
            for (int i = 0; i < Levels[currentLevel - 1].LevelRewards.Length; i++)
            {
                Rewardamount = CalculateRewardAmount(i);
                // RewardsText is indexed in step with LevelRewards, so it needs at least as many
                // entries.
                Interface.RewardsText[i].text = Rewardamount.ToString();
                SaveRewards(Levels[currentLevel - 1].LevelRewards[i].RewardType, Rewardamount);
                Debug.Log("Reward # " + i + "-> " + Rewardamount + " " + Levels[currentLevel - 1].LevelRewards[i].RewardType.ToString());
            }
        }
        else
        {
            Debug.LogError("No rewards have been defined in the inspector !");
        }
    }

    /* This function will-
     * Calculate rewards on the basis of time taken to complete the level vs total time of level
     * Calculate percentage of time
     */
    float TimePerct;
    /// <summary>
    /// TimePerct and reward are fields, but CalculateRewardAmount sets both afresh on each call.
    /// </summary>
    int reward;
    int CalculateRewardAmount(int index)
    {
        // TimePerct is the share of the configured level time still left, in whole percent. For
        // example, a 2:00 level finished with 30 seconds left gives 30 / 120 * 100 = 25. A level
        // configured as 0:00 divides by zero here, and float division then gives infinity or NaN
        // rather than throwing.
        TimePerct = ((float)LevelTime / ((Levels[currentLevel - 1].Minutes * 60) + Levels[currentLevel - 1].Seconds)) * 100;
        reward = 0;
        for (int i = 0; i < Levels[currentLevel - 1].LevelRewards[index].RewardConditions.Length; i++)
        {
            // The percent is truncated to int before it is compared, and both ends of MinMaxTime
            // are inclusive. When ranges overlap, the last matching condition in array order wins.
            if ((int)TimePerct >= Levels[currentLevel - 1].LevelRewards[index].RewardConditions[i].MinMaxTime.x && (int)TimePerct <= Levels[currentLevel - 1].LevelRewards[index].RewardConditions[i].MinMaxTime.y)
            {
                reward = Levels[currentLevel - 1].LevelRewards[index].RewardConditions[i].RewardAmount;
            }
        }
        // If no condition matches, the entry gives nothing.
        return reward;
    }

    /* This function will-
     * Set failuare reasons 
     * Based on the editor settings
     */
    void SetGameOverReason(int reasonIndex)
    {
        // A negative index is not caught by this check.
        if (Reasons.Length > 0 && reasonIndex < Reasons.Length)
        {
            Interface.ReasonIcon.sprite = Reasons[reasonIndex].Icon; 
            Interface.ReasonText.text = Reasons[reasonIndex].Reason;
            Interface.ReasonPanel.SetActive(true); // Show GameOver reason 
        }
        else
        {
            Debug.LogError("Game over reason for index " + reasonIndex + " does not exist !");
        }
    }

    /* This function will-
     * Update player level when completed.
     * Save player level progress
     */
    void UpdateLevel()
    {
        // The unlock counter advances only when the level just beaten is the highest unlocked one,
        // so replaying an earlier level does not skip ahead; survival mode beats no level.
        if (currentLevel == SaveData.Instance.Level && !IsSurvivalMode()) // If current level is unlock level then increment and save progress
        {
            SaveData.Instance.Level++;
        }

        GDK_SaveLoad.SaveProgress();
    }

    bool IsSurvivalMode()
    {
        if (GameManager.Instance.CurrentGameMode.Equals(GameMode.LevelMode))
        {
            return false;
        }
        return true;
    }

    /* This function will-
     * Open Settings screen when level is playing or is paused
     * Pause current level
     */
    public void OpenSettings()
    {
        ButtonPressedSFX();
        GameManager.Instance.CurrentGameState = GameState.GamePaused;
        Interface.SettingsScreen.SetActive(true);

        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PauseMusicLoop();
        }
        // A near-zero timeScale pauses play while settings are open. CloseSettings restores 1.
        Time.timeScale = 0.00001f;
    }

    /* This function will-
     * Close Settings screen
     * Resume current level
     */
    public void CloseSettings()
    {
        Time.timeScale = 1f;
        ButtonPressedSFX();
        GameManager.Instance.CurrentGameState = GameState.GameResumed;
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.ResumMusicLoop();
        }
        Interface.SettingsScreen.SetActive(false);

    }
    /* This function will-
     * Pauses the current level when invoked from settigs related UI
     * Start/Stops background music
     */
    public void PauseGame()
    {
        ButtonPressedSFX();
        // An ad is requested every time the game is paused, using this scene's sequence ID.
        AdsManager.ShowAdvertisement(SequenceID, CurrentScene.ToString());
        GameManager.Instance.CurrentGameState = GameState.GamePaused;
        Interface.PauseScreen.SetActive(true);
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PauseMusicLoop();
        }
        Time.timeScale = 0.00001f;
    }

    /* This function will-
     * Resumes the current level when invoked from settigs related UI
     * Start/Stops background music
     */
    public void ResumeGame()
    {
        Time.timeScale = 1f;
        ButtonPressedSFX();
        AdsManager.HideBanner();
        GameManager.Instance.CurrentGameState = GameState.GameResumed;
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.ResumMusicLoop();
        }
        Interface.PauseScreen.SetActive(false);
    }

    /* This function will-
     * Hide briefing ui related to level
     */
    public void HideLevelBrief()
    {
        Time.timeScale = 1f;
        ButtonPressedSFX();
        GameManager.Instance.CurrentGameState = GameState.GameResumed;
        Interface.LevelBrief.SetActive(false);
    }

    /* This function will-
     * Load the current scene
     */
    public void LoadCurrentLevel()
    {
        // StartLoadNextScene is never cleared in this class. Once any load starts, further load
        // calls are ignored, which prevents a double tap from starting two fades.
        if (!StartLoadNextScene)
        {
            StopAllCoroutines(); // Stop all active coroutines for smooth level restart
            Time.timeScale = 1f;
            ButtonPressedSFX();
            StartLoadNextScene = true;
            if (EnableLoadingScreen)
            {
                GameManager.Instance.NextSceneToLoad = CurrentScene;
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration); // Load level with fading animations

            }
            else
            {
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(SceneManager.GetActiveScene().name).FadeOut(FadeDuration); // Load level with fading animations
            }

        }

        // BombMode is reset even when the load was ignored.
        GameManager.Instance.BombMode = 0;
    }

    /* This function will-
     * Load the next scene
     */
    public void LoadNextLevel()
    {
        if (!StartLoadNextScene)
        {
            StopAllCoroutines(); // Stop all active coroutines for smooth level restart
            Time.timeScale = 1f;
            ButtonPressedSFX();
            StartLoadNextScene = true;
            // This makes the next GamePlay scene take its level from GameManager instead of the
            // inspector StartLevel.
            GameManager.Instance.SessionStartScene = Scenes.LoadingScreen;
            switch (GameManager.Instance.CurrentGameMode)
            {
                case GameMode.LevelMode:

                    // Past the last playable level, the flow returns to PreviousScene instead of
                    // moving on to the next level.
                    if (currentLevel != PlayableLevels)
                    {
                       // Advances the shared level index that InitializeLevel reads in the next
                       // scene, because SessionStartScene was set to LoadingScreen just above.
                       GameManager.Instance.CurrentLevel++;

                        if (EnableLoadingScreen)
                        {

                            GameManager.Instance.NextSceneToLoad = NextScene;
                            Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration); // Load level with fading animations
                        }
                        else
                        {
                            Fader.Instance.FadeIn(FadeDuration).LoadLevel(NextScene.ToString()).FadeOut(FadeDuration); // Load level with fading animations
                        }
                    }
                    else
                    {
                        if (EnableLoadingScreen)
                        {
                            GameManager.Instance.NextSceneToLoad = PreviousScene;
                            Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration); // Load level with fading animations
                        }
                        else
                        {
                            Fader.Instance.FadeIn(FadeDuration).LoadLevel(PreviousScene.ToString()).FadeOut(FadeDuration); // Load level with fading animations
                        }
                    }
                    break;
                case GameMode.SurvivalMode:
                    if (EnableLoadingScreen)
                    {
                        GameManager.Instance.NextSceneToLoad = PreviousScene;
                        Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration); // Load level with fading animations
                    }
                    else
                    {
                        Fader.Instance.FadeIn(FadeDuration).LoadLevel(PreviousScene.ToString()).FadeOut(FadeDuration); // Load level with fading animations
                    }
                    break;
            }

         
        }
        GameManager.Instance.BombMode = 0;
    }

    /* This function will-
     * Load the previous scene
     */
    public void LoadPreviousLevel()
    {
        if (!StartLoadNextScene)
        {
            StopAllCoroutines(); // Stop all active coroutines for smooth level restart
            Time.timeScale = 1f;
            ButtonPressedSFX();
            StartLoadNextScene = true;

            if (EnableLoadingScreen)
            {
                GameManager.Instance.NextSceneToLoad = PreviousScene;
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration); // Load level with fading animations
            }
            else
            {
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(PreviousScene.ToString()).FadeOut(FadeDuration); // Load level with fading animations
            }
        }

        GameManager.Instance.BombMode = 0;
    }

    /* This function will-
     * Play button pressed sfx
     */
    void ButtonPressedSFX()
    {
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
        }
    }

    void SaveRewards(CurrencyTypes RewardType, int rewardAmount)
    {
        // Only Coin is stored. Any other currency type is silently dropped.
        switch (RewardType)
        {
            case CurrencyTypes.Coins:
                SaveData.Instance.Coins += rewardAmount;
                break;
        }
    }

    public void UpdateShopCoins()
    {
        PawnShopCoins.text = SaveData.Instance.Coins.ToString();
        StoreShopCoins.text = SaveData.Instance.Coins.ToString();
    }

    public void WatchVideo()
    {
        EasyMonetizer.Instance.ShowRewardedVideoAd(0);
    }

    void RewardedVideoCompleted()
    {
        // Each completed rewarded video adds a fixed 50 coins, then refreshes both shop labels and
        // saves.
        SaveData.Instance.Coins += 50;
        UpdateShopCoins(); 
        GDK_SaveLoad.SaveProgress();
    }
}
