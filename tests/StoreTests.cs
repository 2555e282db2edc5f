/*
 * Drives the main menu and store with Launch scripts ("tap", "answer", "wait", "save", "wait N"),
 * then reads alert, share and review lines from the returned output, fields of SaveData.Instance,
 * and the state of UI objects. A billing purchase of a product succeeds in these tests only after
 * Paid marks it; until then the tests expect "Purchase Failed". Launch.Restart is followed by
 * fresh checks to show what the purchases left saved. The tests pair product index 0 with
 * RemoveAds, 1 with the level unlock, 2 with BuyAllButton, 3 with an in-app player and 4 with the
 * coin pack.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>Billing, the store, notifications, share and rate.</summary>
public class StoreTests
{
    static GameObject Find(string name) => Engine.FindAny(name);
    /// <summary>
    /// Marks the product at this index of NPSettings.Billing.Products as paid by its identifier.
    /// </summary>
    static void Paid(int product) => NPBinding.Billing.MarkPaidForTest(NPSettings.Billing.Products[product].ProductIdentifier);

    [Fact]
    public void MainMenuSharesRatesAndOffersTheBundleThroughBilling()
    {
        Launch.ToMainMenu();
        Assert.True(Find("BuyAllButton").activeSelf);
        string output = Launch.Run("tap Share", "tap Rate", "tap BuyAllButton");
        Assert.Contains("Share: Sample Game - Google Play Store\nCan you beat my score?", output);
        Assert.Contains("Alert: Share Successfull", output);
        Assert.Contains("Review: Sample Game", output);
        Assert.Contains("Alert: Purchase Failed", output);

        // On an Amazon Fire model, Rate opens the GDKSettings rate URL instead of a review prompt.
        SystemInfo.deviceModel = "Amazon Fire HD";
        output = Launch.Run("tap Rate");
        Assert.DoesNotContain("Review:", output);
        Assert.Contains("OpenURL: " + GDKSettings.GetRateUsURL(), output);
    }

    [Fact]
    public void UnpaidPurchaseFailsAndRestoreFindsNothing()
    {
        Launch.ToMainMenu();
        string output = Launch.Run("tap RemoveAds", "tap Restore");
        Assert.Contains("Alert: Purchase Failed | Unable to purchase item at this time", output);
        Assert.Contains("Alert: Restored Failed | You have not purchased any items.", output);
        Assert.False(SaveData.Instance.RemoveAds);
    }

    [Fact]
    public void StoreSellsAVirtualItemForCoinsAfterConfirmingAndACoinPackThroughBilling()
    {
        Launch.ToMainMenu();
        Launch.Run("tap OpenStore");
        Assert.True(Find("StorePanel").activeSelf);
        // The expected text has two spaces after the bar, and Contains matches it exactly.
        Assert.Contains("Alert: Purchase Failed |  You don't have enough Coins.", Launch.Run("tap HealthPackItem"));

        SaveData.Instance.Coins = 150;
        // A coin purchase asks first and leaves 150 coins untouched until "answer Purchase". The
        // purchase then spends 100, and the remaining 50 appears on screen and in the saved JSON.
        Assert.Contains("Alert: Confirm your purchase | Do you want to buy Health Pack for 100 Coins?", Launch.Run("tap HealthPackItem"));
        Assert.Equal(150, SaveData.Instance.Coins);
        Assert.Contains("Alert: Item Purchased | Health Pack Added to Your Inventory !", Launch.Run("answer Purchase"));
        Assert.Equal("50", Find("Coins").GetComponent<Text>().text);
        Assert.Contains("\"Coins\":50", Launch.Run("save"));

        // The coin pack goes through billing, not coins, so while unpaid it fails and the balance
        // stays 50.
        Assert.Contains("Alert: Purchase Failed", Launch.Run("tap CoinPackItem"));
        Assert.Equal(50, SaveData.Instance.Coins);
        Launch.Run("tap CloseStore");
        Assert.False(Find("StorePanel").activeSelf);
    }

    [Fact]
    public void ReminderIsScheduledAtTheStart()
    {
        Launch.Fresh();
        // Exactly one notification must be scheduled, repeating daily and due about 24 hours after
        // launch.
        var reminder = Assert.Single(NPBinding.NotificationService.Scheduled).Value;
        Assert.Equal("Come back and finish the job!", reminder.AlertBody);
        Assert.Equal(eNotificationRepeatInterval.DAY, reminder.RepeatInterval);
        Assert.InRange((reminder.FireDate - DateTime.Now).TotalHours, 23.9, 24);
        Assert.Contains("Notification scheduled: Come back and finish the job!", string.Join("\n", Debug.Lines));
    }

    [Fact]
    public void InAppPlayerGoesToBillingAndUnlocksWhenPaid()
    {
        Launch.ToMainMenu();
        // The two NextPlayer taps reach the third player, which is bought through billing. Play
        // stays disabled until the purchase succeeds, and after a restart only the second entry of
        // isPlayerUnlocked is still false.
        Launch.Run("tap PlayLevels", "wait 2", "tap Next", "wait 2", "tap NextPlayer", "tap NextPlayer");
        Assert.Contains("Alert: Purchase Failed", Launch.Run("tap Purchase"));
        Assert.False(Find("Play").GetComponent<Button>().interactable);

        Paid(3);
        Launch.Run("tap Purchase");
        Assert.True(Find("Play").GetComponent<Button>().interactable);
        Launch.Restart();
        Assert.Equal(new[] { true, false, true }, SaveData.Instance.isPlayerUnlocked);
    }

    [Fact]
    public void InAppPlayerPaidWhileAnotherIsShownUnlocksOnlyTheBoughtOne()
    {
        Launch.ToMainMenu();
        Launch.Run("tap PlayLevels", "wait 2", "tap Next", "wait 2", "tap NextPlayer", "tap NextPlayer", "tap PreviousPlayer");
        // The store's answer to Max's purchase comes while Vince is shown.
        Paid(3);
        // Calling BuyProduct directly stands in for the store's reply. The bought player is
        // unlocked, yet the shown one keeps Play disabled.
        NPBinding.Billing.BuyProduct(NPSettings.Billing.Products[3]);
        Assert.Equal(new[] { true, false, true }, SaveData.Instance.isPlayerUnlocked);
        Assert.False(Find("Play").GetComponent<Button>().interactable);
    }

    [Theory]
    [InlineData(0, true, true, true)]
    [InlineData(1, false, false, false)]
    [InlineData(2, true, false, false)]
    public void EachPaidNonConsumableGivesItsRewardKeptAcrossLaunches(int product, bool adsRemoved, bool levelsLocked, bool bundleShown)
    {
        Launch.ToMainMenu();
        Paid(product);
        // The button is picked by product index. Only product 1 needs the extra UnlockAllLevels
        // tap after the level screen opens.
        Assert.DoesNotContain("Purchase Failed", Launch.Run("tap " + new[] { "RemoveAds", "PlayLevels", "BuyAllButton" }[product],
            "wait 2", product == 1 ? "tap UnlockAllLevels" : "wait 0"));
        Launch.Restart();
        Launch.Run("wait 4");
        Assert.Equal(adsRemoved, SaveData.Instance.RemoveAds);
        Assert.Equal(levelsLocked, SaveData.Instance.AllLevelsLock);
        // A locked game sits at level 1, and an unlocked one at GDKSettings.GetPlayableLevels().
        Assert.Equal(levelsLocked ? 1 : GDKSettings.GetPlayableLevels(), SaveData.Instance.Level);
        Assert.Equal(bundleShown, Find("BuyAllButton").activeSelf);
    }

    [Fact]
    public void PaidCoinPackAddsItsCoinsAndRestoreGivesOnlyNonConsumables()
    {
        Launch.ToMainMenu();
        Paid(4);
        string output = Launch.Run("tap OpenStore", "tap CoinPackItem");
        // The paid pack adds 1000 to an empty balance. Restore later brings back RemoveAds but
        // does not add the consumable pack again.
        Assert.Contains("Alert: Item Purchased | 1000 coins added to your account.", output);
        Assert.Equal(1000, SaveData.Instance.Coins);
        Assert.Equal("1000", Find("Coins").GetComponent<Text>().text);

        Paid(0);
        output = Launch.Run("tap CloseStore", "tap Restore");
        Assert.DoesNotContain("Restored Failed", output);
        Assert.True(SaveData.Instance.RemoveAds);
        Assert.Equal(1000, SaveData.Instance.Coins);
    }

    [Fact]
    public void CancellingTheConfirmationKeepsTheCoins()
    {
        Launch.ToMainMenu();
        SaveData.Instance.Coins = 150;
        // Cancel closes the dialog without spending any coins.
        string output = Launch.Run("tap OpenStore", "tap HealthPackItem", "answer Cancel");
        Assert.DoesNotContain("Item Purchased", output);
        Assert.False(NPBinding.UI.IsDialogOpen);
        Assert.Equal(150, SaveData.Instance.Coins);
    }
}
