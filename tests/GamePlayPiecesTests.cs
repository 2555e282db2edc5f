/*
 * Exercises level 1's parts one at a time: loot, the pawn shop and store, inventory, trigger
 * zones, the car switch, locks, crates and door windows. Each test starts with Play, which makes a
 * fresh launch into the level and sends text commands to the host, then returns what the commands
 * printed so assertions can search the "show" dumps. Between commands the tests read or change
 * shared singletons such as SaveData.Instance and GameManager.Instance directly, so a value set
 * before a Run call is what that call's commands see.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayPiecesTests
{
    /// <summary>A first launch played through the menus to level 1, its briefing closed, then the commands.</summary>
    static string Play(params string[] commands)
    {
        // ToLevel1 starts from an empty data folder with the game's statics reset, so every test
        // begins with no coins and the first objective.
        Launch.ToLevel1();
        return Launch.Run(commands);
    }

    /// <summary>
    /// FindAny also returns inactive objects, which the hidden-screen and window checks rely on.
    /// </summary>
    static T Find<T>(string name) => Engine.FindAny(name).GetComponent<T>();

    static string Objective => Find<Text>("ObjectiveText").text;

    [Fact]
    public void PawnShopPaysForTheLootThenWarnsAndTheStoreTriggerOpensTheStore()
    {
        // The first Sell sells the single watch for 100 coins and the second finds nothing left
        // and raises the warning; shown children are indented two spaces, and an active one
        // carries no "(inactive)" mark.
        string shown = Play("enter Watch Player", "enter PawnShopTrigger Player", "tap Sell", "tap Sell", "show PawnShopScreen", "enter StoreTrigger Player");
        // The loot is collected by the game's own component, not by one of the start's.
        Assert.Same(typeof(GameManager).Assembly, Find<LootPickup>("Watch").GetType().Assembly);
        Assert.Contains("PawnShopCoins text=\"100\"", shown);
        Assert.Contains("Quantity text=\"0\"", shown);
        Assert.Contains("  PawnWarning\n", shown);
        Assert.Equal(0f, Find<Image>("LootBar").fillAmount);
        // The sale is already written to the saved JSON under the SaveData key.
        Assert.Contains("\"Coins\":100", PlayerPrefs.GetString("SaveData"));
        Assert.Equal("Learn the moves", Objective);
        Assert.True(Engine.FindAny("StoreScreen").activeSelf);
    }

    [Fact]
    public void SellingCompletesTheObjectiveOnlyWhenAllIsSold()
    {
        // With two items picked up, Sell sells only the selected first slot, 100 coins, and the
        // objective waits because loot remains.
        Play("enter Watch Player", "enter Necklace Player", "enter PawnShopTrigger Player", "tap Sell");
        Assert.Equal(100, SaveData.Instance.Coins);
        Assert.Equal("Meet Rico at the gym", Objective);
        // Selling slot 2 adds 250 (100 to 350); with nothing left, the objective completes.
        Launch.Run("tap SellSlot2", "tap Sell");
        Assert.Equal(350, SaveData.Instance.Coins);
        Assert.Equal("Learn the moves", Objective);
    }

    [Fact]
    public void InventoryUsesAnItemUntilNoneIsLeft()
    {
        string shown = Play("enter Watch Player", "tap InventoryButton", "tap InventorySlot", "tap Use", "show InventoryScreen");
        Assert.Contains("Quantity text=\"0\"", shown);
        Assert.Contains("InventoryWarning (inactive)", shown);
        Assert.Equal(0f, Find<Image>("LootBar").fillAmount);
        // A second Use with nothing left shows the warning, whose dump then begins with its bare
        // name.
        Assert.StartsWith("InventoryWarning\n", Launch.Run("tap Use", "show InventoryWarning"));
    }

    [Fact]
    public void BoughtWeaponIsSavedAndOwnedAtTheNextStart()
    {
        Play();
        // The coins are set after the launch, so the store sees exactly the 300 that the purchase
        // brings to 0.
        SaveData.Instance.Coins = 300;
        string shown = Launch.Run("enter StoreTrigger Player", "tap WeaponSlot", "tap Buy", "show StoreScreen");
        Assert.Contains("StoreShopCoins text=\"0\"", shown);
        Assert.Contains("WeaponSlot (not interactable)", shown);
        Assert.True(Find<WeaponBehavior>("Pistol").haveWeapon);
        // Restart keeps the data folder; the four-second wait covers the splash before the menus.
        Launch.Restart();
        Launch.Run(new[] { "wait 4" }.Concat(Launch.MenusToLevel1).ToArray());
        Assert.True(Find<WeaponBehavior>("Pistol").haveWeapon);
        Assert.True(Engine.FindAny("WeaponSelect").activeSelf);
    }

    [Theory]
    [InlineData(300, 1, true, "Learn the moves")]
    [InlineData(300, 2, true, "Meet Rico at the gym")]
    [InlineData(299, 1, false, "Meet Rico at the gym")]
    public void BuyingNeedsTheCoinsAndCompletesTheObjectiveOnItsLevelOnly(int coins, int requiredLevel, bool bought, string objective)
    {
        Play();
        SaveData.Instance.Coins = coins;
        // RequiredLevel decides whether this purchase completes the objective: 1 matches the level
        // being played, 2 does not.
        Find<BuyButtonControl>("WeaponSlot").RequiredLevel = requiredLevel;
        Launch.Run("enter StoreTrigger Player", "tap WeaponSlot", "tap Buy");
        Assert.Equal(bought, SaveData.Instance.Weapons[0]);
        // For example, 300 coins buy the weapon and leave 0; 299 is one short, so they stay at 299
        // and the warning shows.
        Assert.Equal(bought ? coins - 300 : coins, SaveData.Instance.Coins);
        Assert.Equal(!bought, Engine.FindAny("StoreWarning").activeSelf);
        Assert.Equal(objective, Objective);
    }

    [Fact]
    public void TriggerZonesCompleteTheObjectiveShowTheButtonAndMoveThePlayer()
    {
        // The gym zone advances the objective, the car zone shows the switch button on entry and
        // hides it on exit, and the lock zone turns on CarLock and deactivates itself.
        string shown = Play("enter GymZone Player", "enter CarZone Player", "show SwitchButton", "exit CarZone Player", "show SwitchButton",
            "enter CarLockZone Player", "show Garage");
        Assert.Equal("Learn the moves", Objective);
        Assert.Contains("SwitchButton alpha=1.00\nSwitchButton alpha=0.00\n", shown);
        Assert.Contains("  CarLock\n  CarLockZone (inactive)\n", shown);
        Assert.Equal(new Vector3(60, 0, 20), Engine.FindAny("Tony").transform.position);
    }

    [Fact]
    public void CarLockZoneWithNoTeleportTargetStillLocksTheCarAndSwitchesOff()
    {
        Play();
        // With no TransformToBe the zone still locks the car and switches off, and the player
        // stays where it started, at (0, 0, 5).
        Find<EnterTriggerCheck>("CarLockZone").TransformToBe = null;
        Assert.Contains("  CarLock\n  CarLockZone (inactive)\n", Launch.Run("enter CarLockZone Player", "show Garage"));
        Assert.Equal(new Vector3(0, 0, 5), Engine.FindAny("Tony").transform.position);
    }

    [Fact]
    public void ZoneFiresOnceUntilEnabledAgain()
    {
        // The second entry into the car zone does nothing, so the button stays hidden after the
        // exit.
        Play("enter GymZone Player", "enter CarZone Player", "exit CarZone Player", "enter CarZone Player");
        Assert.Equal(2, GameManager.Instance.Objectives);
        Assert.Equal(0f, Find<CanvasGroup>("SwitchButton").alpha);
        // Re-enabling the gym zone and toggling the car zone off and on re-arms both: entering
        // again drops the counter from 2 to 1 and shows the button.
        Engine.FindAny("GymZone").SetActive(true);
        Engine.FindAny("CarZone").SetActive(false);
        Engine.FindAny("CarZone").SetActive(true);
        Launch.Run("enter GymZone Player", "enter CarZone Player");
        Assert.Equal(1, GameManager.Instance.Objectives);
        Assert.Equal(1f, Find<CanvasGroup>("SwitchButton").alpha);
    }

    [Fact]
    public void SwitchButtonGetsInAndOutOfTheCar()
    {
        Assert.Contains("PlayerSwitch", Play("enter CarZone Player", "tap SwitchButton"));
        RCC_CarControllerV3 car = Find<RCC_CarControllerV3>("Car");
        GameObject tony = Engine.FindAny("Tony");
        Assert.True(Engine.FindAny("Driver").activeSelf && car.enabled && car.engineRunning && !tony.activeSelf);
        Assert.Equal(car.gameObject, Find<bl_MiniMap>("MiniMap").m_Target);
        // Pressing PlayerSwitch undoes each step, makes the car kinematic and moves Body to (12,
        // 0, 30) as the minimap's target.
        Launch.Run("press PlayerSwitch");
        Assert.True(!Engine.FindAny("Driver").activeSelf && !car.enabled && !car.engineRunning && tony.activeSelf);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(new Vector3(12, 0, 30), Engine.FindAny("Body").transform.position);
        Assert.Equal(Engine.FindAny("Body"), Find<bl_MiniMap>("MiniMap").m_Target);
    }

    [Fact]
    public void LockedDoorOpensItsLockAndOpensOnceThePuzzleIsSolved()
    {
        // Fire1 at the locked door spawns the lock puzzle and hides the player, while the
        // objective waits.
        string shown = Play("enter DoorContainer Player", "show DoorContainer", "press Fire1", "show Door");
        Assert.Contains("GUI Label: Locked Door\nGUI Label: Press Fire1 to unlock", shown);
        Assert.Contains("Door\n", shown);
        Assert.NotNull(Engine.FindAny("Lock(Clone)"));
        Assert.False(Engine.FindAny("Tony").activeSelf);
        Assert.Equal("Meet Rico at the gym", Objective);
        // After Submit solves the puzzle, the next Fire1 plays the door's animation and completes
        // the objective.
        shown = Launch.Run("press Submit", "enter DoorContainer Player", "press Fire1", "show Door");
        Assert.Contains("Door (animation playing)", shown);
        Assert.Equal("Learn the moves", Objective);
    }

    [Fact]
    public void UnlockedCrateCallsItsReceiverThatCompletesTheObjectiveAndGoes()
    {
        Play("enter Crate Player", "press Fire1", "wait 1.2");
        Assert.Null(Engine.FindAny("Crate"));
        Assert.Equal("Learn the moves", Objective);
    }

    [Fact]
    public void FailedLockSoundsTheAlarmThatLosesTheLevel()
    {
        // Cancel fails the lock; within 1.5 seconds the alarm shows the failed screen, sets
        // GameLoose and shows the player again.
        Play("enter DoorContainer Player", "press Fire1", "press Cancel", "wait 1.5");
        Assert.True(Engine.FindAny("LevelFailed").activeSelf);
        Assert.Equal(GameState.GameLoose, GameManager.Instance.CurrentGameState);
        Assert.True(Engine.FindAny("Tony").activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DoorWindowsFollowTheirSettingEachTimeTheContainerIsEnabled(bool neglectEffect)
    {
        Play();
        Assert.False(Engine.FindAny("Window1").activeSelf);
        // The window is switched on first so both outcomes are visible: afterwards each window is
        // active exactly when NeglectEffect is true.
        Engine.FindAny("Window1").SetActive(true);
        Find<OnEnableSettings>("DoorContainer").NeglectEffect = neglectEffect;
        Launch.Run("enter DoorContainer Player", "press Fire1", "press Submit");
        Assert.Equal(neglectEffect, Engine.FindAny("Window1").activeSelf);
        Assert.Equal(neglectEffect, Engine.FindAny("Window2").activeSelf);
    }
}
