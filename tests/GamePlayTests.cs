/*
 * Plays whole levels and the systems around them through the host's text commands: briefing,
 * objectives, rewards, the timer, survival mode, pause and settings, rewarded ads, sound and the
 * tutorial. Each test starts from a fresh launch, so SaveData.Instance and GameManager.Instance
 * begin at their first values. Assertions read the printed log, UI objects found by name,
 * Time.timeScale and the saved JSON in PlayerPrefs. Some tests change GDK_GameController's level
 * data before running the rest of the commands, through its Levels array or its private Interface
 * field, to add a reward or to listen for an objective event.
 */
using System.Linq;
using System.Reflection;
using BrireLio.EasyMonetizer;
using BrireLio.GameDevKit.GameController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Level play, survival, pause and settings, rewarded video, sound settings, sound, tutorial.</summary>
public class GamePlayTests
{
    /// <summary>
    /// Each two-second wait lets a tutorial panel appear before it is tapped, and the final wait
    /// follows the last tap.
    /// </summary>
    static readonly string[] TutorialSteps = { "enter GymZone Player", "wait 2", "tap Tutorial1", "wait 2", "tap Tutorial2", "wait 1" };
    /// <summary>
    /// Continues from the tutorial to the docks zone, whose entry ends level 1.
    /// </summary>
    static readonly string[] Level1 = TutorialSteps.Concat(new[] { "enter DocksZone Player", "wait 2" }).ToArray();
    /// <summary>
    /// Level 2 opens with its brief, so the brief is closed before the warehouse and safe house
    /// zones are entered.
    /// </summary>
    static readonly string[] Level2 = { "tap HideBrief", "enter WarehouseZone Player", "enter SafeHouseZone Player", "wait 2" };

    static GameObject Find(string name) => Engine.FindAny(name);
    static bool Shown(string name) => Find(name).activeInHierarchy;
    static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    /// <summary>
    /// Looked up on each use, so after a scene reload it finds the controller of the current
    /// GamePlay scene.
    /// </summary>
    static GDK_GameController Controller => Find("GameController").GetComponent<GDK_GameController>();

    [Fact]
    public void LevelPlayBriefsThenWinsWithRewardsUnlockAndAnAd()
    {
        Launch.ToMainMenu();
        Launch.Run(Launch.MenusToLevel1);
        Assert.True(Shown("LevelBrief") && Find("BriefingText").GetComponent<Text>().enabled);
        Assert.StartsWith("Rico: Welcome to the city.", TextOf("BriefingText"));
        // The open brief stops time; timeScale is compared with a small bound rather than with
        // exact zero.
        Assert.True(Time.timeScale < 0.001f);
        Assert.True(Shown("Tony") && !Shown("Vince") && Shown("GymZone"));
        Assert.Equal("Meet Rico at the gym", TextOf("ObjectiveText"));
        // Finishing without waiting earns the full 300 coins, shows an interstitial and saves
        // level 2 as unlocked.
        string played = Launch.Run(new[] { "tap HideBrief" }.Concat(Level1).ToArray());
        Assert.Contains("Reward # 0-> 300 Coins", played);
        Assert.Contains("Show Advertisement Called ----------> Sequence ID : 0 | Scene : GamePlay", played);
        Assert.True(Shown("LevelComplete") && Shown("RewardsPanel") && !Shown("GameComplete"));
        Assert.Equal("300", TextOf("CoinsReward"));
        Assert.Contains("\"Coins\":300,\"Level\":2", PlayerPrefs.GetString("SaveData"));
    }

    [Fact]
    public void SurvivalPlaysItsOwnLevelAndTheTimersEndCompletesIt()
    {
        Launch.ToMainMenu();
        // Survival skips level selection: three seconds load its own level, with no Level1 object
        // and no objectives panel.
        Launch.Run("tap ConsentAccept", "tap PlaySurvival", "wait 3");
        Assert.Equal("Rico: They know where you are. Stay alive until the clock runs out.", TextOf("BriefingText"));
        Assert.True(Shown("Survival") && Find("Level1") == null && !Shown("Objectives"));
        bool levelObjectiveEvent = false;
        Controller.Levels[0].Objectives[0].OnObjectiveComplete.AddListener(() => levelObjectiveEvent = true);
        // Sixty-one seconds run the survival clock to 00:00, which ends in game complete rather
        // than level complete or failed.
        Launch.Run("tap HideBrief", "wait 61");
        Assert.True(Shown("GameComplete") && !Shown("LevelFailed") && !Shown("LevelComplete"));
        Assert.Equal("00:00", TextOf("TimerText"));
        // The survival level's objective is the one completed, and survival unlocks no level.
        Assert.False(levelObjectiveEvent);
        Assert.Equal(1, SaveData.Instance.Level);
    }

    [Fact]
    public void PauseResumeSettingsRestartAndBackGoThroughTheLoadingScreen()
    {
        Launch.ToLevel1();
        // Pausing stops time; Resume then Settings keeps it stopped until SaveSettings sets the
        // scale back to 1.
        Launch.Run("tap PauseButton");
        Assert.True(Shown("PauseScreen") && Time.timeScale < 0.001f);
        Launch.Run("tap Resume", "tap SettingsButton");
        Assert.True(!Shown("PauseScreen") && Shown("SettingsScreen") && Time.timeScale < 0.001f);
        Launch.Run("tap SaveSettings");
        Assert.True(!Shown("SettingsScreen") && Time.timeScale == 1f);
        Launch.Run("enter GymZone Player");
        // Restart passes through LoadingScreen back to GamePlay within eight seconds, and the gym
        // objective reached before is back to its start.
        string restarted = Launch.Run("tap PauseButton", "tap PauseRestart", "wait 8");
        Assert.Contains("Scene loaded: LoadingScreen", restarted);
        Assert.Contains("Scene loaded: GamePlay", restarted);
        Assert.Equal("Meet Rico at the gym", TextOf("ObjectiveText"));
        // The restarted level opens with its brief, so it is closed before Home returns to the
        // main menu.
        string back = Launch.Run("tap HideBrief", "tap PauseButton", "tap PauseHome", "wait 8");
        Assert.Contains("Scene loaded: LoadingScreen", back);
        Assert.Contains("Scene loaded: MainMenu", back);
    }

    [Fact]
    public void RewardedVideoButtonShowsWhenReadyAndWatchingAdds50CoinsSaved()
    {
        Launch.ToLevel1();
        Assert.True(Shown("RewardedVideoButton"));
        // The default rewarded video pays 50 coins within a second, updating the pawn shop's coin
        // text and the save.
        Launch.Run("tap RewardedVideoButton", "wait 1");
        Assert.Equal(50, SaveData.Instance.Coins);
        Assert.Equal("50", TextOf("PawnShopCoins"));
        Assert.Contains("\"Coins\":50", PlayerPrefs.GetString("SaveData"));
    }

    [Theory]
    [InlineData(RewardedAdSequence.AdvertType.VUNGLEREWARDEDVIDEO)]
    [InlineData(RewardedAdSequence.AdvertType.FACEBOOKREWARDEDVIDEO)]
    public void ARewardedVideoClosedEarlyAddsNoCoins(RewardedAdSequence.AdvertType network)
    {
        Launch.ToLevel1();
        // The sequences are cleared and then overridden so that the network under test is the
        // primary one.
        EMSettings.ResetNetworkSequences();
        EMSettings.OverrideRewardedVideoNetworkSequence(false, 0, (int)network, 0);
        // The flag closes only the next ad early: the first viewing pays nothing and the second
        // pays 50.
        if (network == RewardedAdSequence.AdvertType.VUNGLEREWARDEDVIDEO)
            Vungle.CloseNextAdEarly = true;
        else
            AudienceNetwork.RewardedVideoAd.CloseNextEarly = true;
        Assert.Contains("Displaying Primary network (" + network + ")", Launch.Run("tap RewardedVideoButton", "wait 1"));
        Assert.Equal(0, SaveData.Instance.Coins);
        Launch.Run("tap RewardedVideoButton", "wait 1");
        Assert.Equal(50, SaveData.Instance.Coins);
    }

    [Fact]
    public void WithNoAdMobRewardedUnitTheSecondaryNetworkServesTheRewardedVideo()
    {
        Launch.Fresh();
        ((EMSettings)Resources.Load("BrireLio/EasyMonetizer/EMSettings")).AdMobGooglePlay.RewardedVideoAdUnit = "";
        // With the first network's rewarded unit empty, the launch must log no exception, the
        // button still shows and the secondary network named in the output serves the video.
        string played = Launch.Run(new[] { "tap ConsentAccept", "wait 4" }.Concat(Launch.MenusToLevel1).Append("tap HideBrief").ToArray());
        Assert.DoesNotContain("Exception", played);
        Assert.True(Shown("RewardedVideoButton"));
        Assert.Contains("(UNTIYADSREWARDEDVIDEO)", Launch.Run("tap RewardedVideoButton", "wait 1"));
        Assert.Equal(50, SaveData.Instance.Coins);
    }

    [Fact]
    public void SoundSlidersChangeTheMixerLiveDiscardRestoresAndSaveKeeps()
    {
        Launch.ToLevel1();
        // The sliders change the mixer while settings are still open; Discard puts both back at 0,
        // and Save keeps the music at -15 across a restart, with SFX still at 0.
        Assert.Contains("SoundMixer.MusicVolume=-20.00 SoundMixer.SFXVolume=-10.00",
            Launch.Run("tap SettingsButton", "slide MusicSlider -20", "slide SFXSlider -10", "show SFXController"));
        Assert.Contains("SoundMixer.MusicVolume=0.00 SoundMixer.SFXVolume=0.00", Launch.Run("tap DiscardSettings", "show SFXController"));
        Launch.Run("tap SettingsButton", "slide MusicSlider -15", "tap SaveSettings");
        Launch.Restart();
        Assert.Contains("SoundMixer.MusicVolume=-15.00 SoundMixer.SFXVolume=0.00", Launch.Run("wait 0.1", "show SFXController"));
    }

    [Fact]
    public void MusicCrossfadesIntoPlayPausesResumesAndEffectsPlay()
    {
        Launch.ToMainMenu();
        // The menu track plays at 0.80; a second into the level the gameplay track plays at 0.60,
        // and button presses play through SFX.
        Assert.Contains("BGMusic clip=MenusMusic volume=0.80 playing", Launch.Run("show BGMusic"));
        Launch.Run(Launch.MenusToLevel1.Append("tap HideBrief").Append("wait 1").ToArray());
        Assert.Contains("BGMusic clip=GamePlayMusic volume=0.60 playing", Launch.Run("show BGMusic"));
        Assert.Contains("SFX clip=ButtonPress", Launch.Run("show SFX"));
        // Pausing stops the music and Resume starts it again; finishing the level plays
        // LevelComplete and stops the music.
        Assert.Contains("not playing", Launch.Run("tap PauseButton", "show BGMusic"));
        Assert.Contains("GamePlayMusic volume=0.60 playing", Launch.Run("tap Resume", "show BGMusic"));
        Launch.Run(Level1);
        Assert.Contains("SFX clip=LevelComplete", Launch.Run("show SFX"));
        Assert.Contains("BGMusic clip=GamePlayMusic volume=0.60 not playing", Launch.Run("show BGMusic"));
    }

    [Fact]
    public void TutorialRaisesEachTargetSlowsTimeAndEndsInAnObjective()
    {
        Launch.ToLevel1();
        // Two seconds after entering the gym the first panel is up and time runs at a quarter
        // speed.
        Launch.Run("enter GymZone Player", "wait 2");
        Assert.True(Shown("Tutorial1") && !Shown("Tutorial2"));
        // The objectives panel sits under TutorialPanel during step one and returns to HUD for
        // step two, where the pause button moves the same way.
        Assert.Equal("TutorialPanel", Find("Objectives").transform.parent.name);
        Assert.Equal(0.25f, Time.timeScale);
        Launch.Run("tap Tutorial1", "wait 2");
        Assert.True(!Shown("Tutorial1") && Shown("Tutorial2"));
        Assert.Equal("HUD", Find("Objectives").transform.parent.name);
        Assert.Equal("TutorialPanel", Find("PauseButton").transform.parent.name);
        Launch.Run("tap Tutorial2");
        // The last tap hides the panel, restores normal time and moves on to the docks objective.
        Assert.True(!Shown("TutorialPanel") && !Shown("Tutorial2") && Time.timeScale == 1f);
        Assert.Equal("HUD", Find("PauseButton").transform.parent.name);
        Assert.Equal("Reach the docks", TextOf("ObjectiveText"));
        // No panel stays after the last instruction, so no further tap completes another objective.
        Assert.Contains("No button to tap: Tutorial2", Launch.Run("tap Tutorial2"));
        Assert.Equal("Reach the docks", TextOf("ObjectiveText"));
    }

    [Fact]
    public void ObjectivesGoInOrderEachMarkerShownOnlyWhileCurrent()
    {
        Launch.ToLevel1();
        // The docks trigger is inactive until the gym and tutorial objectives are done, so
        // entering it early is refused.
        Assert.Contains("No trigger: DocksZone", Launch.Run("enter DocksZone Player"));
        Assert.Equal("Meet Rico at the gym", TextOf("ObjectiveText"));
        Launch.Run(TutorialSteps);
        Assert.True(!Shown("GymZone") && Shown("DocksZone"));
        Assert.Equal("Reach the docks", TextOf("ObjectiveText"));
        Assert.False(Shown("LevelComplete"));
    }

    [Theory]
    [InlineData(50, 200)]
    [InlineData(90, 100)]
    public void RewardFollowsTheShareOfTimeLeft(int waited, int coins)
    {
        Launch.ToLevel1();
        Launch.Run("wait " + waited);
        // For example, 50 waited seconds pay 200 coins and 90 pay 100, against 300 with no wait:
        // less time left pays less.
        Assert.Contains("Reward # 0-> " + coins + " Coins", Launch.Run(Level1));
        Assert.Equal(coins, SaveData.Instance.Coins);
    }

    [Fact]
    public void ARewardEntryWithNoMatchingConditionGivesNothing()
    {
        Launch.ToLevel1();
        // A second coin reward, given only with a third of the time or less left, and its text.
        Controller.Levels[0].LevelRewards = Controller.Levels[0].LevelRewards.Append(new LevelReward { RewardType = CurrencyTypes.Coins,
            RewardConditions = new[] { new RewardCondition { MinMaxTime = new Vector2(0, 33), RewardAmount = 100 } } }).ToArray();
        // Interface is private, so reflection reaches it to add one more reward text next to the
        // added entry.
        var ui = (GamePlayUI)typeof(GDK_GameController).GetField("Interface", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Controller);
        ui.RewardsText = ui.RewardsText.Append(new GameObject("BonusReward").AddComponent<Text>()).ToArray();
        // Finishing at once leaves far more than a third of the time, so the added entry pays 0
        // and the total stays at 300.
        Assert.Contains("Reward # 1-> 0 Coins", Launch.Run(Level1));
        Assert.Equal(300, SaveData.Instance.Coins);
    }

    [Fact]
    public void SwitchingPlayersGivesTheNewOneTheControls()
    {
        Launch.ToLevel1();
        GameManager.Instance.SwitchPlayer(2, true);
        Assert.True(!Shown("Tony") && Shown("Vince"));
        Assert.Equal(0f, Find("TonyControls").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(1f, Find("VinceControls").GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void LastFifteenSecondsCountDownInRedThenTimeOutLosesWithItsReason()
    {
        Launch.ToLevel1();
        // At 103 seconds the timer is not yet red; two seconds later it reads 00:14, is red and
        // plays the countdown effect.
        Launch.Run("wait 103");
        Assert.NotEqual(Color.red.ToString(), Find("TimerText").GetComponent<Text>().color.ToString());
        Launch.Run("wait 2");
        Assert.Equal("00:14", TextOf("TimerText"));
        Assert.Equal(Color.red.ToString(), Find("TimerText").GetComponent<Text>().color.ToString());
        Assert.Contains("SFX clip=CountDown", Launch.Run("show SFX"));
        // Sixteen more seconds run the clock out: the level fails with its reason text, and the
        // saved level stays 1.
        Launch.Run("wait 16");
        Assert.True(Shown("LevelFailed") && Shown("ReasonPanel") && !Shown("LevelComplete"));
        Assert.Equal("Time's up. The cops got there first.", TextOf("ReasonText"));
        Assert.Contains("SFX clip=LevelFailed", Launch.Run("show SFX"));
        Assert.Equal(1, SaveData.Instance.Level);
    }

    [Fact]
    public void NextLevelThenTheLastPlayableLevelShowsGameCompleteAndLeadsBack()
    {
        Launch.ToLevel1();
        Launch.Run(Level1);
        // Next Level reloads GamePlay through the loading screen with level 2's first objective
        // and no Level1 object.
        string next = Launch.Run("tap NextLevel", "wait 8");
        Assert.Contains("Scene loaded: LoadingScreen", next);
        Assert.Equal("Break into the warehouse", TextOf("ObjectiveText"));
        Assert.Null(Find("Level1"));
        // Level 2 is the last playable level, so finishing it shows game complete and saves level
        // 3; Continue leads to the main menu.
        Launch.Run(Level2);
        Assert.True(Shown("GameComplete") && !Shown("LevelComplete"));
        Assert.Equal(3, SaveData.Instance.Level);
        Assert.Contains("Scene loaded: MainMenu", Launch.Run("tap GameCompleteContinue", "wait 8"));
    }

    [Fact]
    public void ReplayingALowerLevelDoesNotUnlockAnother()
    {
        Launch.ToLevel1();
        Launch.Run(Level1);
        // Restart from the completion screen replays level 1; the second win pays another 300 (600
        // in all), but the saved level stays 2.
        Launch.Run("tap CompleteRestart", "wait 8", "tap HideBrief");
        Launch.Run(Level1);
        Assert.True(Shown("LevelComplete"));
        Assert.Equal(2, SaveData.Instance.Level);
        Assert.Equal(600, SaveData.Instance.Coins);
    }
}
