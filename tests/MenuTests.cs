/*
 * Drives the front end from a fresh launch: splash, main menu screens and buttons, level and
 * player selection, the loading screen, and saved progress. Tests tap buttons by name and wait
 * simulated seconds, then check the log for "Scene loaded" and alert lines. They also check
 * GameManager.Instance for the chosen mode, level, player and next scene, and SaveData.Instance
 * for coins and unlocks. Purchases through NPBinding.Billing fail until a product is marked paid,
 * and two tests step the engine directly or restart and call InitializeGame instead of using
 * commands.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>Splash, main menu, level and player selection, loading screen, progress.</summary>
public class MenuTests
{
    static GameObject Find(string name) => Engine.FindAny(name);

    [Fact]
    public void SplashLoadsProgressSizesPlayersPlaysItsSoundAndFadesOnAfterItsWait()
    {
        Launch.Fresh();
        // The splash plays its sound and creates the unlock flags with only the first of three
        // players open.
        Assert.Equal("GameSplash", Find("SFX").GetComponent<AudioSource>().clip.name);
        Assert.Equal(new[] { true, false, false }, SaveData.Instance.isPlayerUnlocked);
        // The main menu has not loaded at 1.5 seconds but has by 3.
        Assert.DoesNotContain("Scene loaded: MainMenu", Launch.Run("wait 1.5"));
        Assert.Contains("Scene loaded: MainMenu", Launch.Run("wait 1.5"));
    }

    [Fact]
    public void MainMenuScreensBackKeyPagesPrivacyExitAndModes()
    {
        Launch.ToMainMenu();
        Launch.Run("tap Settings");
        Assert.True(Find("SettingsScreen").activeSelf);
        // Escape, pressed once settings are closed, opens the exit dialog, and No closes it.
        Launch.Run("tap CloseSettings", "press Escape", "wait 0.1");
        Assert.False(Find("SettingsScreen").activeSelf);
        Assert.True(Find("ExitScreen").activeSelf);
        Launch.Run("tap No");
        Assert.False(Find("ExitScreen").activeSelf);

        // Both buttons open outside pages, seen as logged OpenURL lines.
        string pages = Launch.Run("tap MoreGames", "tap LikeUs");
        Assert.Contains("OpenURL: http://store.example/googleplay/developer?id=Soltavex", pages);
        Assert.Contains("OpenURL: http://page.example/soltavex", pages);
        Launch.Run("tap Privacy");
        Assert.True(Find("Consent-Dialogue(Clone)").activeInHierarchy);

        // Each play button sets its game mode before loading, so each is checked from a new
        // launch.
        Assert.Contains("Scene loaded: GamePlay", Launch.Run("tap PlaySurvival", "wait 2"));
        Assert.Equal(GameMode.SurvivalMode, GameManager.Instance.CurrentGameMode);

        Launch.ToMainMenu();
        Assert.Contains("Scene loaded: LevelSelection", Launch.Run("tap PlayLevels", "wait 2"));
        Assert.Equal(GameMode.LevelMode, GameManager.Instance.CurrentGameMode);

        Launch.ToMainMenu();
        Launch.Run("tap Exit", "tap Yes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void LevelSelectionLocksPastTheSavedLevelShowsInfoAndUnlocksAll()
    {
        Launch.ToMainMenu();
        // With level 2 saved, selection opens on level 2, shows its info and has Highlight as its
        // fourth child; tapping 1 moves the highlight under button 1.
        SaveData.Instance.Level = 2;
        Launch.Run("tap PlayLevels", "wait 2");
        Assert.Equal("2", Find("2").GetComponentInChildren<Text>().text);
        Assert.Equal(2, GameManager.Instance.CurrentLevel);
        Assert.Equal("Crack the safe in the pawn shop.", Find("InfoText").GetComponent<Text>().text);
        Assert.Equal("Highlight", Find("2").transform.GetChild(3).name);
        Launch.Run("tap 1");
        Assert.Equal(1, GameManager.Instance.CurrentLevel);
        Assert.Same(Find("1").transform, Find("Highlight").transform.parent);
        // 3 and 4 lie beyond the two playable levels: not selectable, marked as coming.
        Assert.False(Find("3").GetComponent<Button>().interactable);
        Assert.True(Find("3").transform.GetChild(2).gameObject.activeSelf);

        // Unpaid, the unlock-all purchase fails and the button stays; once the second billing
        // product is marked paid, the same tap clears AllLevelsLock and hides the button.
        Assert.Contains("Alert: Purchase Failed", Launch.Run("tap UnlockAllLevels"));
        Assert.True(Find("UnlockAllLevels").activeSelf);
        NPBinding.Billing.MarkPaidForTest(NPSettings.Billing.Products[1].ProductIdentifier);
        Launch.Run("tap UnlockAllLevels");
        Assert.False(SaveData.Instance.AllLevelsLock);
        Assert.False(Find("UnlockAllLevels").activeSelf);
        Assert.Contains("Scene loaded: PlayerSelection", Launch.Run("tap Next", "wait 2"));
        Assert.Contains("Scene loaded: LevelSelection", Launch.Run("tap Back", "wait 2"));
    }

    [Fact]
    public void LevelSelectionWithOnlyTheFirstLevelOpenLocksTheSecond()
    {
        Launch.ToMainMenu();
        Launch.Run("tap PlayLevels", "wait 2");
        Assert.Equal(1, GameManager.Instance.CurrentLevel);
        // With only level 1 open, button 2 cannot be used, its child at index 1 is shown, and the
        // tap finds no button.
        Assert.False(Find("2").GetComponent<Button>().interactable);
        Assert.True(Find("2").transform.GetChild(1).gameObject.activeSelf);
        Assert.Contains("No button to tap", Launch.Run("tap 2"));
    }

    [Fact]
    public void PlayerSelectionBrowsesBuysWithCoinsAndPassesThePlayerOn()
    {
        Launch.ToMainMenu();
        // The second player is locked with a price of 500, so Play is disabled; strength is
        // compared to three decimal places.
        Launch.Run("tap PlayLevels", "wait 2", "tap Next", "wait 2", "tap NextPlayer");
        Assert.Equal("Vince", Find("PlayerName").GetComponent<Text>().text);
        Assert.Equal(0.8f, Find("StrengthBar").GetComponent<Image>().fillAmount, 3);
        Assert.False(Find("Play").GetComponent<Button>().interactable);
        Assert.Equal("500", Find("PurchaseAmount").GetComponent<Text>().text);

        Assert.Contains("Alert: Purchase Failed |  You need 500 coins to buy this item.", Launch.Run("tap Purchase"));
        // With 650 coins the purchase unlocks the player and leaves 150, and the save command
        // prints the JSON with the second flag set.
        SaveData.Instance.Coins = 650;
        Assert.Contains("Alert: Player Unlocked", Launch.Run("tap Purchase"));
        Assert.Equal(150, SaveData.Instance.Coins);
        Assert.Contains("\"isPlayerUnlocked\":[true,true,false]", Launch.Run("save"));
        Assert.True(Find("Play").GetComponent<Button>().interactable);

        Launch.Run("tap Play", "wait 1");
        Assert.Equal(2, GameManager.Instance.CurrentPlayer);
        Assert.Equal(Scenes.GamePlay, GameManager.Instance.NextSceneToLoad);
    }

    [Fact]
    public void PlayerSelectionWithOnePlayerOffersNoNext()
    {
        Launch.ToMainMenu();
        Launch.Run("tap PlayLevels", "wait 2", "tap Next", "wait 2", "tap NextPlayer");
        // A picker with one player: only the first is left, and going back shows it.
        GDK_PlayerSelection selection = Find("PlayerSelection").GetComponent<GDK_PlayerSelection>();
        FieldInfo players = typeof(GDK_PlayerSelection).GetField("Players", BindingFlags.NonPublic | BindingFlags.Instance);
        // Players is private, so reflection cuts it to its first entry; going back shows that
        // player, with Next disabled.
        players.SetValue(selection, ((GDK_PlayerSelection.PlayerAttributes[])players.GetValue(selection)).Take(1).ToArray());
        Launch.Run("tap PreviousPlayer");
        Assert.Equal("Tony", Find("PlayerName").GetComponent<Text>().text);
        Assert.False(Find("NextPlayer").GetComponent<Button>().interactable);
    }

    [Fact]
    public void LoadingScreenFillsItsBarLoadsInTheBackgroundAndActivates()
    {
        Launch.ToMainMenu();
        Launch.Run("tap PlayLevels", "wait 2", "tap Next", "wait 2", "tap Play");
        // Two seconds in, the loading screen is up but GamePlay is not, and the bar is partly
        // filled; six more seconds finish the load.
        string loading = Launch.Run("wait 2");
        Assert.Contains("Scene loaded: LoadingScreen", loading);
        Assert.DoesNotContain("Scene loaded: GamePlay", loading);
        Assert.InRange(Find("LoadingBar").GetComponent<Image>().fillAmount, 0.1f, 0.99f);
        Assert.Contains("Scene loaded: GamePlay", Launch.Run("wait 6"));
    }

    [Fact]
    public void LoadingScreenActivatesASlowLoadWhoseBarFilledFirst()
    {
        Launch.ToMainMenu();
        SceneManager.LoadStep = 0.01f;
        Launch.Run("tap PlayLevels", "wait 2", "tap Next", "wait 2", "tap Play");
        // Slow frames of a quarter second: the bar is full before the load reaches 0.9.
        for (int i = 0; i < 200; i++)
            Engine.Step(0.25f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ProgressIsKeptAcrossARestartAndResetClearsIt()
    {
        Launch.ToMainMenu();
        SaveData.Instance.Coins = 300;
        SaveData.Instance.Level = 2;
        // SaveProgress writes the values; Restart keeps the data folder, and InitializeGame reads
        // them back.
        GDK_SaveLoad.SaveProgress();

        Launch.Restart();
        GameManager.Instance.InitializeGame();
        Assert.Equal(300, SaveData.Instance.Coins);
        Assert.Equal(2, SaveData.Instance.Level);

        // After the splash, Reset zeroes the coins at once, and after another restart the saved
        // level is back at 1.
        Launch.Run("wait 4", "tap Reset");
        Assert.Equal(0, SaveData.Instance.Coins);
        Launch.Restart();
        GameManager.Instance.InitializeGame();
        Assert.Equal(1, SaveData.Instance.Level);
    }
}
