using BrireLio.GameDevKit.GameController;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneKit;

public static partial class GameScenes
{
    /// <summary>
    /// The GamePlay scene. Roots, in order:
    /// - GameController (tag GameController): GDK_GameController, its interface, levels and settings.
    /// - Players: Tony, Vince, Max (tag Player, in GDK_PlayerSelection's order); only the current one stays active.
    /// - GamePlayUI: HUD (Objectives/ObjectiveText, GameTimer/TimerText, TonyControls/VinceControls/MaxControls,
    ///   PauseButton, SettingsButton, RewardedVideoButton, MasterMsgMobile), LevelBrief (BriefingText, MasterMsgBrief,
    ///   HideBrief), PauseScreen (Resume, PauseRestart, PauseHome), SettingsScreen (GDK_GameSettings: MusicSlider,
    ///   SFXSlider, SaveSettings, DiscardSettings), LevelFailed (FailedRestart, FailedHome), ReasonPanel (ReasonText,
    ///   ReasonIcon), LevelComplete (NextLevel, CompleteRestart, CompleteHome), GameComplete (GameCompleteContinue),
    ///   RewardsPanel (CoinsReward), PawnShopScreen (PawnShopCoins) and StoreScreen (StoreShopCoins), both inactive.
    /// - Level1 (Tutorial, Spawns/PlayerSpawn, GymZone, DocksZone), 2:00: "Meet Rico at the gym" (GymZone; done, it
    ///   switches the Tutorial on), "Learn the moves" (the tutorial's end), "Reach the docks" (DocksZone). Tutorial
    ///   holds GameTutorial, TutorialPanel (the layer targets are raised onto), with the
    ///   instruction panels Tutorial1 and Tutorial2 under it, each tapped to go on.
    /// - Level2 (Spawns/PlayerSpawn, WarehouseZone, SafeHouseZone, CrowbarSpawn), 1:30: "Break into the warehouse",
    ///   "Escape to the safe house". The zones are the objective markers, each an EnterTriggerCheck.
    /// - Crowbar: Level2's item.
    /// - Survival (Spawns/PlayerSpawn), 1:00: one objective; the timer's end completes it.
    /// Rewards by percent of time left: 67-100 gives 300 coins, 34-66 gives 200, 0-33 gives 100.
    /// </summary>
    static void GamePlay()
    {
        GameObject controller = Root("GameController", "GameController");
        GDK_GameController gc = controller.AddComponent<GDK_GameController>();

        GameObject players = Root("Players");
        PlayerAttributes[] playerList = new PlayerAttributes[3];

        GameObject canvas = Root("GamePlayUI");
        GameObject hud = Obj("HUD", canvas);
        GameObject objectives = Obj("Objectives", hud);
        GameObject timer = Obj("GameTimer", hud);
        string[] names = { "Tony", "Vince", "Max" };
        for (int i = 0; i < names.Length; i++)
            playerList[i] = new PlayerAttributes
            {
                PlayerObject = Obj(names[i], players, true, "Player"),
                PlayerControls = Obj(names[i] + "Controls", hud).AddComponent<CanvasGroup>(),
            };
        Button pause = Btn("PauseButton", hud, gc.PauseGame);
        Btn("SettingsButton", hud, gc.OpenSettings);
        GameObject video = Btn("RewardedVideoButton", hud, gc.WatchVideo).gameObject;
        Image mobileMsg = Obj("MasterMsgMobile", hud).AddComponent<Image>();

        GameObject brief = Obj("LevelBrief", canvas);
        Text briefText = Label("BriefingText", brief);
        Image briefMsg = Obj("MasterMsgBrief", brief).AddComponent<Image>();
        Btn("HideBrief", brief, gc.HideLevelBrief);

        GameObject pauseScreen = Obj("PauseScreen", canvas);
        Btn("Resume", pauseScreen, gc.ResumeGame);
        Btn("PauseRestart", pauseScreen, gc.LoadCurrentLevel);
        Btn("PauseHome", pauseScreen, gc.LoadPreviousLevel);

        GameObject settingsScreen = Obj("SettingsScreen", canvas, false);
        SettingsPanel(settingsScreen);
        settingsScreen.transform.Find("SaveSettings").GetComponent<Button>().onClick.AddListener(gc.CloseSettings);
        settingsScreen.transform.Find("DiscardSettings").GetComponent<Button>().onClick.AddListener(gc.CloseSettings);

        GameObject failed = Obj("LevelFailed", canvas);
        Btn("FailedRestart", failed, gc.LoadCurrentLevel);
        Btn("FailedHome", failed, gc.LoadPreviousLevel);
        GameObject reason = Obj("ReasonPanel", canvas);
        GameObject complete = Obj("LevelComplete", canvas);
        Btn("NextLevel", complete, gc.LoadNextLevel);
        Btn("CompleteRestart", complete, gc.LoadCurrentLevel);
        Btn("CompleteHome", complete, gc.LoadPreviousLevel);
        GameObject gameComplete = Obj("GameComplete", canvas);
        Btn("GameCompleteContinue", gameComplete, gc.LoadNextLevel);
        GameObject rewards = Obj("RewardsPanel", canvas);
        GameObject pawnShop = Obj("PawnShopScreen", canvas, false);
        GameObject storeShop = Obj("StoreScreen", canvas, false);

        var ui = new GamePlayUI
        {
            PauseScreen = pauseScreen, SettingsScreen = settingsScreen, LevelBrief = brief, LevelFailed = failed,
            LevelComplete = complete, GameComplete = gameComplete, RewardsPanel = rewards, GameTimer = timer, ReasonPanel = reason,
            ObjectiveText = Label("ObjectiveText", objectives), BriefingText = briefText, TimerText = Label("TimerText", timer),
            RewardsText = new[] { Label("CoinsReward", rewards) },
            ReasonText = Label("ReasonText", reason), ReasonIcon = Obj("ReasonIcon", reason).AddComponent<Image>(),
        };

        // Level 1: the gym, where Rico's tutorial starts, then the docks.
        GameObject level1 = Root("Level1");
        GameObject tutorialHolder = Obj("Tutorial", level1, false);
        LevelData first = Level(level1, 2, 0, "Rico: Welcome to the city. Meet me at the gym, learn the moves, then bring the car to the docks.",
            ("Meet Rico at the gym", Zone("GymZone", level1)), ("Learn the moves", null), ("Reach the docks", Zone("DocksZone", level1)));
        // As a scene's event call, it is skipped once its target is gone.
        first.Objectives[0].OnObjectiveComplete.AddListener(() => { if (tutorialHolder) tutorialHolder.SetActive(true); });

        // Level 2: the warehouse job, with a crowbar placed at its spawn.
        GameObject level2 = Root("Level2");
        LevelData second = Level(level2, 1, 30, "Rico: The pawn shop's stock sits in the warehouse. Break in and get out before the cops come.",
            ("Break into the warehouse", Zone("WarehouseZone", level2)), ("Escape to the safe house", Zone("SafeHouseZone", level2)));
        GameObject crowbar = Root("Crowbar");
        second.Items = new[] { new LevelItem { Item = crowbar, SpawnPoint = Spot("CrowbarSpawn", level2, new Vector3(40, 0, 12)) } };

        GameObject survivalObject = Root("Survival");
        LevelData survival = Level(survivalObject, 1, 0, "Rico: They know where you are. Stay alive until the clock runs out.", ("Survive", null));

        Set(gc, ("PreviousScene", Scenes.MainMenu), ("NextScene", Scenes.GamePlay), ("EnableLoadingScreen", true),
            ("ModeType", GameMode.LevelMode), ("StartLevel", 1), ("Interface", ui), ("DeactivateOnStart", true), ("Players", playerList),
            ("EnableBriefing", true), ("Levels", new[] { first, second }), ("EnableSurvivalBriefing", true), ("SurvivalLevel", survival),
            ("EnableReason", true), ("Reasons", new[]
            {
                new GameOverReason { Icon = Blank("Cops"), Reason = "Time's up. The cops got there first." },
                new GameOverReason { Icon = Blank("Spotted"), Reason = "You were spotted." },
            }),
            ("GameWinDelay", 1f), ("GameLooseDelay", 1f), ("WeaponsToHave", 1),
            ("PawnShopCoins", Label("PawnShopCoins", pawnShop)), ("StoreShopCoins", Label("StoreShopCoins", storeShop)),
            ("MasterMsgBrief", briefMsg), ("MasterMsgMobile", mobileMsg), ("RewardedVideoButton", video));

        // Rico's tutorial: each instruction raises its target above the panel and slows time.
        GameObject tutorialPanel = Obj("TutorialPanel", tutorialHolder);
        var steps = new System.Collections.Generic.List<GameTutorial.Tutorial>();
        (string text, Transform target)[] lines = { ("Follow the marker to each objective.", objectives.transform), ("Tap here to pause the game.", pause.transform) };
        for (int i = 0; i < lines.Length; i++)
        {
            GameObject step = Btn("Tutorial" + (i + 1), tutorialPanel).gameObject;
            Label("TutorialText" + (i + 1), step, lines[i].text);
            steps.Add(new GameTutorial.Tutorial { QueueID = i + 1, Instruction = step, TargetObject = lines[i].target });
        }
        Add<GameTutorial>(tutorialHolder, ("TutorialPanel", tutorialPanel), ("InstructionDelay", 1f), ("TimeScale", 0.25f), ("Instructions", steps));

        GamePlayPieces();
    }

    /// <summary>A level with its spawn, timer, brief, message and coin rewards; objectives by instruction and marker.</summary>
    static LevelData Level(GameObject levelObject, int minutes, int seconds, string brief, params (string instruction, GameObject marker)[] objectives)
    {
        GameObject spawns = Obj("Spawns", levelObject);
        return new LevelData
        {
            LevelObject = levelObject,
            PrimaryPlayer = new PlayerSpawn { PlayerIndex = 0, SpawnPoint = Spot("PlayerSpawn", spawns, new Vector3(0, 0, 5)) },
            SecondaryPlayers = new PlayerSpawn[0],
            Objectives = System.Array.ConvertAll(objectives, o => new Objective { Instruction = o.instruction, ObjectiveMarker = o.marker, OnObjectiveComplete = new UnityEvent() }),
            Items = new LevelItem[0],
            EnableTimer = true, Minutes = minutes, Seconds = seconds,
            LevelBrief = brief, MasterMsg = Blank("Rico"),
            EnableRewards = true,
            LevelRewards = new[]
            {
                new LevelReward
                {
                    RewardType = CurrencyTypes.Coins,
                    RewardConditions = new[]
                    {
                        new RewardCondition { MinMaxTime = new Vector2(67, 100), RewardAmount = 300 },
                        new RewardCondition { MinMaxTime = new Vector2(34, 66), RewardAmount = 200 },
                        new RewardCondition { MinMaxTime = new Vector2(0, 33), RewardAmount = 100 },
                    },
                },
            },
        };
    }

    /// <summary>An objective zone: the marker the player walks into.</summary>
    static GameObject Zone(string name, GameObject level)
    {
        GameObject zone = Obj(name, level);
        zone.AddComponent<EnterTriggerCheck>();
        return zone;
    }

    static Transform Spot(string name, GameObject parent, Vector3 position)
    {
        Transform spot = Obj(name, parent).transform;
        spot.position = position;
        return spot;
    }
}
