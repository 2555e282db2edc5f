using LHToolkit;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class GameScenes
{
    /// <summary>
    /// The gameplay pieces of the GamePlay scene, played by the first player (Tony, who gets Camera, Weapons and Body
    /// children). Added to GamePlay's objects:
    /// - HUD: LootBar, InventoryButton, WeaponSelect (inactive), SwitchButton (a CanvasGroup, hidden until CarZone).
    /// - PawnShopScreen: SellSlot1 (watch, 100) and SellSlot2 (necklace, 250) sharing SellButton/Sell, PawnWarning,
    ///   ClosePawnShop. StoreScreen (WeaponPickup): WeaponSlot (pistol, 300 coins, level 2's objective) with
    ///   BuyButton/Buy, StoreWarning, CloseWeaponShop. InventoryScreen: InventorySlot (watch) with UseButton/Use,
    ///   InventoryWarning, CloseInventory.
    /// Roots: Watch and Necklace (loot), PawnShopTrigger, StoreTrigger, Car (Driver, SteeringWheel; SwitchPlayer), MiniMap,
    /// Player Character Model(Clone), CarZone, Garage (CarLock, CarLockZone, CarUnlockZone and their spots),
    /// Door (Window1, Window2, DoorContainer/Lock), Crate.
    /// </summary>
    static void GamePlayPieces()
    {
        GDK_GameController gc = Engine.FindAny("GameController").GetComponent<GDK_GameController>();
        GameObject player = Engine.FindAny("Tony"), hud = Engine.FindAny("HUD");
        GameObject pawnShop = gc.PawnShopCoins.transform.parent.gameObject, storeShop = gc.StoreShopCoins.transform.parent.gameObject;
        Image lootBar = Bar("LootBar", hud, 0f);
        GameObject weaponSelect = Obj("WeaponSelect", hud, false);

        // Weapons are the player's children, weapon n at child n; the minimap follows Body (child 2).
        Obj("Camera", player);
        GameObject weapons = Obj("Weapons", player);
        Add<WeaponsToActive>(weapons, ("WpnSlctBtn", weaponSelect));
        Add<WeaponBehavior>(Obj("Fists", weapons), ("haveWeapon", true));
        Obj("Pistol", weapons).AddComponent<WeaponBehavior>();
        GameObject body = Obj("Body", player);

        Add<LootPickup>(Root("Watch"), ("ItemNumber", 0), ("Value", 20f), ("LootBar", lootBar));
        Add<LootPickup>(Root("Necklace"), ("ItemNumber", 1), ("Value", 30f), ("LootBar", lootBar));
        Add<PawnUIControl>(Root("PawnShopTrigger"), ("PawnShopUI", pawnShop), ("StoreShopeUI", storeShop), ("shopCheckNumber", 0))
            .gameObject.AddComponent<bl_MiniMapItem>();
        Add<PawnUIControl>(Root("StoreTrigger"), ("PawnShopUI", pawnShop), ("StoreShopeUI", storeShop), ("shopCheckNumber", 1))
            .gameObject.AddComponent<bl_MiniMapItem>();

        // Pawn shop: each slot holds its count, price and name, then the shared sell button (first in slot 1).
        GameObject pawnWarning = Warning("PawnWarning", pawnShop, "Nothing left to sell.");
        GameObject sellButton = null;
        (string item, int price)[] stock = { ("Watch", 100), ("Necklace", 250) };
        for (int i = 0; i < stock.Length; i++)
        {
            GameObject slot = Btn("SellSlot" + (i + 1), pawnShop).gameObject;
            SellButtonControl control = Add<SellButtonControl>(slot, ("Quantity", Label("Quantity", slot)), ("PriceText", Label("Price", slot)),
                ("Price", stock[i].price), ("ItemNumber", i), ("GCInstance", gc), ("WarningPanal", pawnWarning), ("LootBar", lootBar));
            Label("Item", slot, stock[i].item);
            sellButton ??= Shared("SellButton", slot);
            control.SellButton = sellButton;
            slot.GetComponent<Button>().onClick.AddListener(control.SellButtonFunc);
        }
        SellButtonControl sell = Add<SellButtonControl>(Btn("Sell", sellButton).gameObject, ("GCInstance", gc), ("WarningPanal", pawnWarning), ("LootBar", lootBar));
        sell.GetComponent<Button>().onClick.AddListener(sell.SellButtonPress);
        Btn("ClosePawnShop", pawnShop, () => pawnShop.SetActive(false));

        // Weapon shop: name, price, icon, then the shared buy button.
        GameObject storeWarning = Warning("StoreWarning", storeShop, "Not enough coins.");
        storeShop.AddComponent<WeaponPickup>();
        GameObject weaponSlot = Btn("WeaponSlot", storeShop).gameObject;
        Label("Item", weaponSlot, "Pistol");
        BuyButtonControl weapon = Add<BuyButtonControl>(weaponSlot, ("Price", 300), ("PriceText", Label("Price", weaponSlot)), ("GcInstance", gc),
            ("WarningPanal", storeWarning), ("WeaponNumber", 1), ("WpnSlctBtn", weaponSelect), ("RequiredLevel", 2));
        Obj("Icon", weaponSlot).AddComponent<Image>();
        weapon.BuyButton = Shared("BuyButton", weaponSlot);
        weaponSlot.GetComponent<Button>().onClick.AddListener(weapon.BuyButtonFunc);
        BuyButtonControl buy = Add<BuyButtonControl>(Btn("Buy", weapon.BuyButton).gameObject, ("GcInstance", gc), ("WarningPanal", storeWarning),
            ("WpnSlctBtn", weaponSelect));
        buy.GetComponent<Button>().onClick.AddListener(buy.BuyButtonPress);
        Btn("CloseWeaponShop", storeShop, () => storeShop.SetActive(false));

        // Inventory: count and name, then the shared use button.
        GameObject inventory = Obj("InventoryScreen", hud.transform.parent.gameObject, false);
        Btn("InventoryButton", hud, () => inventory.SetActive(true));
        GameObject inventoryWarning = Warning("InventoryWarning", inventory, "Nothing left to use.");
        GameObject inventorySlot = Btn("InventorySlot", inventory).gameObject;
        InventoryButtonControl held = Add<InventoryButtonControl>(inventorySlot, ("Quantity", Label("Quantity", inventorySlot)), ("ItemNumber", 0),
            ("GCInstance", gc), ("WarningPanal", inventoryWarning), ("LootItemValue", 20f), ("LootBar", lootBar));
        Label("Item", inventorySlot, "Watch");
        held.SellButton = Shared("UseButton", inventorySlot);
        inventorySlot.GetComponent<Button>().onClick.AddListener(held.InventoryButtonFunc);
        InventoryButtonControl use = Add<InventoryButtonControl>(Btn("Use", held.SellButton).gameObject, ("GCInstance", gc),
            ("WarningPanal", inventoryWarning), ("LootBar", lootBar));
        use.GetComponent<Button>().onClick.AddListener(use.InventoryButtonPress);
        Btn("CloseInventory", inventory, () => inventory.SetActive(false));

        // The car, parked: its first child marks the player driving. The switch button presses the input button.
        GameObject car = Root("Car");
        Obj("Driver", car, false);
        Add<RCC_CarControllerV3>(car, ("SteeringWheel", Spot("SteeringWheel", car, new Vector3(12, 0, 30))), ("engineRunning", false)).enabled = false;
        Add<Rigidbody>(car, ("isKinematic", true));
        Add<SwitchPlayer>(car, ("CarToUse", car), ("PlayerObj", player), ("playerControlls", Engine.FindAny("TonyControls")));
        Add<bl_MiniMap>(Root("MiniMap"), ("m_Target", body));
        Root("Player Character Model(Clone)");

        // Trigger zones: near the car the switch button shows; the garage zones lock and unlock the car, moving the player.
        CanvasGroup switchButton = Btn("SwitchButton", hud, () => Engine.Press("PlayerSwitch")).gameObject.AddComponent<CanvasGroup>();
        Set(switchButton, ("alpha", 0f), ("interactable", false), ("blocksRaycasts", false));
        Add<EnterTriggerCheck>(Root("CarZone"), ("ButtonAlpha", switchButton));
        GameObject garage = Root("Garage");
        GameObject carLock = Obj("CarLock", garage, false);
        Add<EnterTriggerCheck>(Obj("CarLockZone", garage), ("CarLock", carLock), ("PlayerTransform", player.transform),
            ("TransformToBe", Spot("GarageInside", garage, new Vector3(60, 0, 20))));
        Add<EnterTriggerCheck>(Obj("CarUnlockZone", garage), ("CarLock", carLock), ("Inverse", true), ("PlayerTransform", player.transform),
            ("TransformToBe", Spot("GarageOutside", garage, new Vector3(60, 0, 10))));

        // A locked door: its container (with its lock puzzle) opens the door and completes an objective; a failed lock sounds the alarm.
        GameObject door = Root("Door");
        door.AddComponent<DoorScript>();
        door.AddComponent<Animation>();
        GameObject[] windows = { Obj("Window1", door), Obj("Window2", door) };
        GameObject container = Obj("DoorContainer", door);
        Obj("Lock", container).AddComponent<LHLock>();
        Add<LHContainer>(container, ("lockObj", container.transform.Find("Lock")), ("activator", player),
            ("lockedIcon", new Texture2D(64, 64) { name = "LockedIcon" }), ("unlockedIcon", new Texture2D(64, 64) { name = "UnlockedIcon" }),
            ("activateFunctions", new[] { Receiver(container, "AnimateContainer"), Receiver(container, "OnObjectiveComplete") }),
            ("failFunctions", new[] { new LHContainer.FailFunctions { reciever = container.transform, functionName = "AlarmSetOn" } }));
        Add<OnEnableSettings>(container, ("doorWindows", windows));

        // An unlocked crate: breaking it completes an objective and removes it.
        GameObject crate = Root("Crate");
        Add<LHContainer>(crate, ("locked", false), ("unlockedCaption", "Break Crate"), ("activator", player),
            ("activateFunctions", new[] { Receiver(crate, "DestroyObject") }));
        Add<LHDestroyObject>(crate, ("delay", 1f));
    }

    /// <summary>A shared slot button (a RectTransform holding its button), placed in its first slot.</summary>
    static GameObject Shared(string name, GameObject slot)
    {
        GameObject shared = Obj(name, slot);
        shared.AddComponent<RectTransform>();
        return shared;
    }

    /// <summary>A hidden warning that a tap dismisses.</summary>
    static GameObject Warning(string name, GameObject screen, string text)
    {
        Button warning = Btn(name, screen, null, false);
        warning.onClick.AddListener(() => warning.gameObject.SetActive(false));
        Label("Text", warning.gameObject, text);
        return warning.gameObject;
    }

    static LHContainer.ActivateFunctions Receiver(GameObject receiver, string function)
    {
        return new LHContainer.ActivateFunctions { Reciever = receiver.transform, FunctionName = function };
    }
}
