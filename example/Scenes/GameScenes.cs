/*
 * Builds the game's scenes in code. Register pairs each scene name with a builder method. Each
 * builder creates root objects through SceneKit helpers, attaches the game's components, and fills
 * their fields by name with Add and Set. It then connects buttons to those components' methods.
 * Screens and buttons that a component takes as fields are made before the component, and
 * listeners that call the component are added after it exists. The builders share no state;
 * SplashScreen also reads the billing products from NPSettings.
 */
using System.Collections.Generic;
using System.Linq;
using BrireLio.EasyMonetizer;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using static SceneKit;

/// <summary>
/// The game's six scenes in build order, each creating what its scripts need, as its scene file would.
/// </summary>
public static partial class GameScenes
{
    /// <summary>
    /// The registered names are the same as the member names of the Scenes enum, which the builders
    /// pass as NextScene and PreviousScene, so a renamed scene has to change in both places.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("SplashScreen", SplashScreen);
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("LevelSelection", LevelSelection);
        Engine.RegisterScene("PlayerSelection", PlayerSelection);
        Engine.RegisterScene("LoadingScreen", LoadingScreen);
        Engine.RegisterScene("GamePlay", GamePlay);
    }

    /// <summary>The objects kept across scenes, and the splash screen.</summary>
    static void SplashScreen()
    {
        GameObject sound = Root("SFXController");
        Add<GDK_SFXController>(sound,
            ("GameSplash", Clip("GameSplash")), ("MenusMusic", Clip("MenusMusic")), ("GamePlayMusic", Clip("GamePlayMusic")),
            ("MenusMusicVolume", 0.8f), ("GamePlayVolume", 0.6f),
            ("LevelComplete", Clip("LevelComplete")), ("LevelFailed", Clip("LevelFailed")), ("CountDown", Clip("CountDown")),
            ("ButtonPress", Clip("ButtonPress")), ("VirtualItemPurchase", Clip("VirtualItemPurchase")),
            ("CurrencyItemPurchase", Clip("CurrencyItemPurchase")),
            ("BGAudioSource", Obj("BGMusic", sound).AddComponent<AudioSource>()),
            ("SFXAudioSource", Obj("SFX", sound).AddComponent<AudioSource>()),
            ("SoundMixer", new AudioMixer { name = "SoundMixer" }));

        Root("EasyMonetizer").AddComponent<EasyMonetizer>();
        Root("Initializer").AddComponent<GDK_Initializer>();

        GDK_InAppController inApps = Root("InAppController").AddComponent<GDK_InAppController>();
        BillingProduct[] products = NPSettings.Billing.Products;
        // Reward i is paired with products[i]. The first four billing products must therefore be,
        // in order, the ones for removing ads, unlocking levels, buying all in-apps and unlocking
        // player 2. The lambda turns PlayerUnlocked(2) into the parameterless UnityAction that
        // AddListener needs.
        UnityAction[] rewards = { inApps.AdsRemoved, inApps.LevelsUnlock, inApps.PurchaseAllInApps, () => inApps.PlayerUnlocked(2) };
        Set(inApps, ("NonConsumeableItems", rewards.Select((reward, i) =>
        {
            // Each item gets its own new UnityEvent before its listener is added. ToList runs the
            // Select at once, so with fewer than four products the products[i] lookup throws here,
            // during the build.
            var item = new GDK_InAppController.NonConsumeableItem(products[i].ProductIdentifier) { NonConsumeableItemPurchaseCallback = new UnityEvent() };
            item.NonConsumeableItemPurchaseCallback.AddListener(reward);
            return item;
        }).ToList()));

        GameObject store = Root("StoreManager");
        GameObject panel = Obj("StorePanel", store);
        Btn("CloseStore", panel);
        var virtualItem = New<GDK_StoreManager.VirtualItem>(("Name", "Health Pack"), ("Description", "Restores health."),
            ("Identifier", "health_pack"), ("Price", 100), ("Icon", Blank("HealthPack")), ("ItemButton", StoreItem("HealthPackItem", panel)));
        // The coin pack is the first consumable product. Its index is kept both to read that
        // product's name, description and identifier, and as the CurrencyItem's index argument. If
        // no product is consumable, FindIndex returns -1 and products[pack] throws.
        int pack = products.ToList().FindIndex(p => p.IsConsumable);
        var currencyItem = new GDK_StoreManager.CurrencyItem(products[pack].Name, pack, products[pack].Description, products[pack].ProductIdentifier);
        Set(currencyItem, ("Price", "$0.99"), ("AmountToGive", 1000), ("Icon", Blank("CoinPack")), ("ItemButton", StoreItem("CoinPackItem", panel)));
        GDK_StoreManager storeManager = Add<GDK_StoreManager>(store, ("StorePanel", panel), ("Coins", Label("Coins", panel)),
            ("VirtualItems", new List<GDK_StoreManager.VirtualItem> { virtualItem }),
            ("CurrencyItems", new List<GDK_StoreManager.CurrencyItem> { currencyItem }));
        // The close button was created before the store manager existed, so it is found again by
        // its child name and wired here.
        panel.transform.Find("CloseStore").GetComponent<Button>().onClick.AddListener(storeManager.CloseStore);
        Btn("OpenStore", store, () => storeManager.OpenStore());

        // 86400 is 24 × 60 × 60, which matches the DAY repeat interval if Time counts seconds.
        Add<GDK_NotificationManager>(Root("NotificationManager"), ("Time", 86400), ("Interval", eNotificationRepeatInterval.DAY),
            ("Title", "We miss you"), ("Message", "Come back and finish the job!"));

        Add<GDK_SplashScreen>(Root("SplashScreen"), ("NextScene", Scenes.MainMenu), ("WaitTime", 2f));
    }

    /// <summary>
    /// Builds a store entry button with Name and Price labels and an Icon image under it. Both
    /// store items use this layout.
    /// </summary>
    static Button StoreItem(string name, GameObject panel)
    {
        Button button = Btn(name, panel);
        Label("Name", button.gameObject);
        Label("Price", button.gameObject);
        Obj("Icon", button.gameObject).AddComponent<Image>();
        return button;
    }

    static void MainMenu()
    {
        GameObject canvas = Root("MainMenu");
        GameObject settings = Obj("SettingsScreen", canvas);
        GameObject exit = Obj("ExitScreen", canvas);
        GameObject buyAll = Obj("BuyAllButton", canvas);
        // The settings screen, the exit screen and the buy-all object are made first because the
        // menu takes them as fields. That is also why buyAll gets its Button by AddComponent only
        // after the menu exists.
        GDK_MainMenu menu = Add<GDK_MainMenu>(canvas, ("NextScene", Scenes.LevelSelection), ("EnableLoadingScreen", false),
            ("EnableSurvivalMode", true), ("SurvivalModeScene", Scenes.GamePlay),
            ("ShareMessage", "Can you beat my score?"), ("SettingsScreen", settings), ("ExitScreen", exit), ("BuyAllButton", buyAll));
        buyAll.AddComponent<Button>().onClick.AddListener(menu.PurchaseAllInApps);

        Btn("PlayLevels", canvas, menu.PlayLevelsMode);
        Btn("PlaySurvival", canvas, menu.PlaySurvivalMode);
        Btn("Settings", canvas, menu.OpenSettingsScreen);
        Btn("Exit", canvas, menu.OpenExitScreen);
        Btn("MoreGames", canvas, menu.OpenMoreGames);
        Btn("Rate", canvas, menu.RateGame);
        Btn("LikeUs", canvas, menu.LikeUs);
        Btn("Share", canvas, menu.ShareGame);
        Btn("Privacy", canvas, menu.PrivacyDialogue);
        Btn("RemoveAds", canvas, menu.RemoveAds);
        Btn("Restore", canvas, menu.RestorePurchases);
        Btn("Reset", canvas, menu.ResetGame);

        // The settings component sits on the same settingsScreen object that the menu opens and
        // closes. Its close button is added after the sliders and save buttons.
        GDK_GameSettings sound = SettingsPanel(settings);
        Btn("CloseSettings", settings, menu.CloseSettingsScreen);
        Btn("Yes", exit, menu.ExitGame);
        Btn("No", exit, menu.CloseExitScreen);

        // Each ad demo button calls the EMDemo component directly. The Show calls that take an
        // argument are wrapped in lambdas that pass 0.
        GameObject demo = Root("EMDemo");
        EMDemo ads = demo.AddComponent<EMDemo>();
        Btn("ShowBanner", demo, () => ads.ShowBannerAd(0));
        Btn("HideBanner", demo, ads.HideBannerAd);
        Btn("ShowInterstitial", demo, () => ads.ShowInterstitialAd(0));
        Btn("ShowRewarded", demo, () => ads.ShowRewardedVideoAd(0));
        Btn("ShowNative", demo, () => ads.ShowNativeAd(0));
        Btn("HideNative", demo, ads.HideNativeAd);
        Btn("ShowHouseIcon", demo, ads.ShowRavenIconAd);
        Btn("HideHouseIcon", demo, ads.HideRavenIconAd);
        Btn("ShowHouseInterstitial", demo, ads.ShowRavenInterstitialAd);
        Btn("ShowHeyzapInterstitial", demo, ads.ShowHeyzapInterstitialAd);
        Btn("ShowHouseNative", demo, ads.ShowRavenNativeAd);
        Btn("HideHouseNative", demo, ads.HideRavenNativeAd);
        Btn("ShowConsent", demo, ads.ShowPrivacyConsent);
        Btn("ReloadScene", demo, ads.ReloadScene);
    }

    /// <summary>The sound settings panel, its sliders wired to their handlers.</summary>
    static GDK_GameSettings SettingsPanel(GameObject panel)
    {
        GDK_GameSettings settings = panel.AddComponent<GDK_GameSettings>();
        // The slider callbacks ignore the value v and call the handlers with no argument. The
        // sliders are stored on settings first so the loop below can set both ranges.
        settings.MusicSlider = Slide("MusicSlider", panel, v => settings.SetMusicVolume());
        settings.SFXSlider = Slide("SFXSlider", panel, v => settings.SetSFXVolume());
        // The mixer takes decibels: -80 (silent) to 0 (full).
        foreach (Slider slider in new[] { settings.MusicSlider, settings.SFXSlider })
            Set(slider, ("minValue", -80f), ("maxValue", 0f));
        Btn("SaveSettings", panel, settings.SaveSettings);
        Btn("DiscardSettings", panel, settings.DiscardSettings);
        return settings;
    }

    static void LevelSelection()
    {
        GameObject canvas = Root("LevelSelection");
        GameObject levels = Obj("LevelsPanel", canvas);
        // Creates the buttons Level1 to Level4, each labelled with its number and given Lock and
        // ComingSoon children made with false. LevelInfo below has four strings, so string i-1
        // belongs to button Level i.
        for (int i = 1; i <= 4; i++)
        {
            GameObject level = Btn("Level" + i, levels).gameObject;
            Label("Label", level, i.ToString());
            Obj("Lock", level, false);
            Obj("ComingSoon", level, false);
        }
        GameObject highlight = Obj("Highlight", canvas);
        // The highlight object is given a RectTransform, so it can be placed and sized as a UI
        // rectangle.
        highlight.AddComponent<RectTransform>();
        GameObject info = Obj("InfoPanel", canvas);
        GameObject unlock = Obj("UnlockAllLevels", canvas);
        // Loading screen use is off here, while PlayerSelection turns it on for its move into
        // GamePlay.
        GDK_LevelSelection selection = Add<GDK_LevelSelection>(canvas, ("PreviousScene", Scenes.MainMenu), ("NextScene", Scenes.PlayerSelection),
            ("EnableLoadingScreen", false), ("EnableLevelInfo", true), ("EnableDynamicLabels", true),
            ("LevelsPanel", levels), ("HighlightState", highlight), ("InfoPanel", info), ("InfoText", Label("InfoText", info)),
            ("LevelInfo", new[] { "Steal the car from the docks.", "Crack the safe in the pawn shop.", "Coming soon.", "Coming soon." }),
            ("LevelsUnlockButton", unlock));
        unlock.AddComponent<Button>().onClick.AddListener(selection.LevelsInapp);
        Btn("Next", canvas, selection.NextButton);
        Btn("Back", canvas, selection.BackButton);
    }

    static void PlayerSelection()
    {
        GameObject canvas = Root("PlayerSelection");
        GameObject models = Obj("Players", canvas);
        GameObject info = Obj("PlayerInfo", canvas);
        // The three fill bars are speed, strength and health, in that order. This matches the
        // three numbers in each player's Attributes array, so Tony's { 60, 50, 70 } goes to those
        // bars in that order.
        var ui = new GDK_PlayerSelection.Selection_UI
        {
            PlayerName = Label("PlayerName", canvas),
            PlayerInfoObject = info,
            PlayerInfoText = Label("PlayerInfoText", info),
            CoinsAmount = Label("Coins", canvas),
            PurchaseButton = Btn("Purchase", canvas),
            AtrributeFillBars = new[] { Bar("SpeedBar", canvas), Bar("StrengthBar", canvas), Bar("HealthBar", canvas) },
            PlayLevel = Btn("Play", canvas),
            NextPlayer = Btn("NextPlayer", canvas),
            PreviousPlayer = Btn("PreviousPlayer", canvas),
        };
        // PurchaseAmount is a label under the purchase button. It is set after the initializer
        // because it needs ui.PurchaseButton to exist first.
        ui.PurchaseAmount = Label("PurchaseAmount", ui.PurchaseButton.gameObject);
        // The local Player function makes one entry and a model object with the same name under
        // Players. Arguments it is not given keep their defaults. For example, Vince gets
        // VirtualItem with 500 coins, a currency price of 0 and index 0. Max gets CurrencyItem at
        // 1.99 with index 3.
        GDK_PlayerSelection.PlayerAttributes Player(string name, int[] attributes, ItemPurchaseTypes type, int coins = 0, float price = 0, int index = 0) =>
            new GDK_PlayerSelection.PlayerAttributes
            {
                PlayerName = name, PlayerObject = Obj(name, models), PlayerInfo = name + " is locked.", Attributes = attributes,
                PurchaseType = type, VirtualItemPrice = coins, CurrencyItemPrice = price, CurrencyItemIndex = index,
            };
        GDK_PlayerSelection selection = Add<GDK_PlayerSelection>(canvas, ("PreviousScene", Scenes.LevelSelection), ("NextScene", Scenes.GamePlay),
            ("EnableLoadingScreen", true), ("SelectionUI", ui), ("Players", new[]
            {
                Player("Tony", new[] { 60, 50, 70 }, ItemPurchaseTypes.None),
                Player("Vince", new[] { 70, 80, 60 }, ItemPurchaseTypes.VirtualItem, coins: 500),
                Player("Max", new[] { 90, 90, 90 }, ItemPurchaseTypes.CurrencyItem, price: 1.99f, index: 3),
            }));
        // The Selection_UI buttons were made before the selection component, so their listeners
        // are attached only now.
        ui.PurchaseButton.onClick.AddListener(selection.PurchasePlayer);
        ui.PlayLevel.onClick.AddListener(selection.NextButton);
        ui.NextPlayer.onClick.AddListener(selection.SelectNext);
        ui.PreviousPlayer.onClick.AddListener(selection.SelectPrevious);
        Btn("Back", canvas, selection.BackButton);
    }

    static void LoadingScreen()
    {
        GameObject canvas = Root("LoadingScreen");
        // The loading bar is created with 0f as Bar's third argument, while the bars in
        // PlayerSelection are made without one. DelayTime is 1f.
        Add<GDK_LoadingScreen>(canvas, ("DelayTime", 1f), ("LoadingBar", Bar("LoadingBar", canvas, 0f)));
    }
}
