using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Singleton class that holds all the game related operations which are handled by the GC class
/// </summary>
public class GameManager
{
    /// <summary>
    /// Singleton _instance
    /// </summary>
    private static GameManager instance = null;

    /// <summary>
    /// Shows the initialization status
    /// </summary>
    public bool GameInitialized = false;

    /// <summary>
    /// Shows the number of objectives to complete
    /// </summary>
    public int Objectives = 0;

    /// <summary>
    /// Shows whether this is the first launch
    /// </summary>
    public bool FirstLaunch = true;

    /// <summary>
    /// Provides the scene to be loaded
    /// </summary>
    public Scenes NextSceneToLoad;

    /// <summary>
    /// Provides the state of the current game - GameLoose, GameWin , and etc.
    /// </summary>
    public GameState CurrentGameState;

    /// <summary>
    /// Holds the refrence to the GC class
    /// </summary>
    public GDK_GameController GC;

    /// <summary>
    /// Provides the current level the player is in - default Level 1
    /// </summary>
    public int CurrentLevel = 1;

    /// <summary>
    /// Provides the current player - default Player 1
    /// </summary>
    public int CurrentPlayer = 1;

    /// <summary>
    /// Provides the Game mode beign played - In RoboArena it is Candy Mode
    /// </summary>
    public GameMode CurrentGameMode;


    /// <summary>
    /// Provides the Next section of the code to be loaded after an advertisement is played
    /// </summary>
    public Scenes SessionStartScene = Scenes.GamePlay;

    /// <summary>
    /// Singleton Class Refrence - Instance
    /// </summary>
    public static GameManager Instance
    {
        // Created lazily on first access; the private constructor prevents any other instance. As
        // a plain object it outlives scene loads, but GC must be fetched again with InitializeGC
        // in each gameplay scene.
        get
        {
            if (instance == null)
                instance = new GameManager();

            return instance;
        }
    }
    #region START 

    /// <summary>
    /// Initialize the Game Data for first time Run
    /// </summary>
    public void InitializeGame()
    {
        // The guard makes SaveData be created and loaded only once; running this again would
        // replace loaded progress with a fresh SaveData.
        if (!GameInitialized)
        {
            SaveData.Instance = new SaveData();
            GDK_SaveLoad.LoadProgress();
            GameInitialized = true;
        }
    }
    #endregion
    //-------------------------------------------------------------------------------------------------------------------------
    #region PLAYMODE

    public int BombMode;
    
    /// <summary>
    /// Initialize the GC
    /// </summary>
    public void InitializeGC()
    {
        // The loaded scene needs an object tagged GameController with a GDK_GameController, or
        // this throws.
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GDK_GameController>();
    }
    
    /// <summary>
    /// Calles when The player has complete a stage objective
    /// </summary>
    public void ObjectiveComplete()
    {
        // Objectives never drops below zero, so the next check is always true and GC re-evaluates
        // the level on every call, even when none were left.
        if (Objectives > 0)
        {
            Objectives--;
        }
        if (Objectives >= 0)
        {
            GC.CheckLevelStatus();
        }
    }


    /// <summary>
    /// Calles when the player has failed to complete a stage objective
    /// </summary>
    /// <param name="reasonIndex">
    /// 0 : All Missiles are Used
    /// 1 : Second Player's Missiles are not destroyed
    /// 2 : First Player's Missiles are not destroyed
    /// 3 : All Missiles are used and neither of the players' AIs are destroyed
    /// </param>
    public void GameLoose(int reasonIndex = 0)
    {
        // Only the first loss reaches GC; the state must move away from GameLoose before another
        // loss can be reported.
        if (!instance.CurrentGameState.Equals(GameState.GameLoose))
        {
            instance.CurrentGameState = GameState.GameLoose;
            GC.CheckLevelStatus(reasonIndex);
        }
        else
        {
            Debug.LogWarning("Game loose is being called multiple times !");
        }
    }
    
    /// <summary>
    /// Invokes the GC to switch the current player's status
    /// </summary>
    /// <param name="index">Player to affect</param>
    /// <param name="active">Active status of the current player</param>
    public void SwitchPlayer(int index, bool active)
    {
        GC.SwitchPlayer(index, active);
    }


    /// <summary>
    /// Marks the game as paused - RoboArena has no timer in game
    /// </summary>
    public void PauseTimer()
    {
        CurrentGameState = GameState.GamePaused;
    }

    /// <summary>
    /// Marks the game as resumed - RoboArena has no timer in game
    /// </summary>
    public void ResumeTimer()
    {
        CurrentGameState = GameState.GameResumed;
    }
    
    #endregion
    //-------------------------------------------------------------------------------------------------------------------------
    #region OTHER

    /// <summary>
    /// Checks if the SFX controller is availabe in the scene
    /// </summary>
    /// <returns>Booleam value</returns>
    public bool IsSFXControllerAvailable()
    {
        // Unity's bool conversion treats a destroyed controller as missing.
        return GDK_SFXController.Instance ? true : false;
    }

    public void unloadscene()
    {
        SceneManager.UnloadSceneAsync("BombShow");
    }

    #endregion

    private GameManager() { }
}
