/*
 * Drives the game through Launch's scripted taps and waits and through direct calls on the
 * EasyMonetizer singleton, then checks the log, the analytics events and the objects left in the
 * scene. Most tests begin with Started, which is a first launch with consent accepted. Output is
 * read through Logged or Picks, which return only what one action wrote, so lines from startup or
 * an earlier step cannot satisfy an assertion. Tests that override ad sequences first call
 * EMSettings.ResetNetworkSequences and then set the sequences they need at index 0, so the
 * expected network follows from the override alone.
 */
using System;
using System.Linq;
using BrireLio.EasyMonetizer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Consent, scene ads, ad sequences, analytics, the ad demo; then the rules they rest on.</summary>
public class AdKitTests
{
    /// <summary>
    /// Used on objects that may be inactive, such as the consent dialog once it is answered: the
    /// asserts read activeInHierarchy on the result, so the dialog must still be found after it is
    /// hidden.
    /// </summary>
    static GameObject Find(string name) => Engine.FindAny(name);
    static EasyMonetizer Kit => EasyMonetizer.Instance;

    /// <summary>A first launch, consent given, at the main menu with the servers' data in.</summary>
    static void Started()
    {
        Launch.Fresh();
        Launch.Run("tap ConsentAccept", "wait 6");
    }

    /// <summary>What the game logged while act ran.</summary>
    static string Logged(Action act)
    {
        // Taking the count first means only lines added by act are returned: with 40 lines before
        // and 3 written during act, Skip(40) leaves those 3, joined by newlines.
        int n = Debug.Lines.Count;
        act();
        return string.Join("\n", Debug.Lines.Skip(n));
    }

    /// <summary>The scene ad picks logged while act ran.</summary>
    static string[] Picks(Action act) => Logged(act).Split('\n').Where(l => l.Contains("Advertisement") && l.Contains("Called")).ToArray();

    /// <summary>
    /// These are the starts of the two scene ad pick lines that Picks keeps. A network pick goes on
    /// with its sequence id and the scene, as in Network + "1 | Scene : LevelSelection"; a house
    /// pick goes on with the scene name only.
    /// </summary>
    const string House = "GameDevKit: Show House Advertisement (Raven) Called ----------> Scene : ";
    const string Network = "GameDevKit: Show Advertisement Called ----------> Sequence ID : ";

    [Fact]
    public void ConsentIsAskedOnFirstRunKeptAndStartsTheKit()
    {
        Launch.Fresh();
        Assert.True(Find("Consent-Dialogue(Clone)").activeInHierarchy);
        Assert.False(Kit.IsInitialized());
        // Opening the privacy page leaves the dialog up, which is why the decline can be tapped
        // next; declining configures AdColony at once with consent 0.
        Assert.Contains("OpenURL: http://publisher-a.example/privacy.html", Launch.Run("tap ConsentPrivacyPolicy"));
        Assert.Contains("AdColony: configured app adcolony-gp-app, GDPR consent 0", Launch.Run("tap ConsentDecline"));
        Assert.False(Find("Consent-Dialogue(Clone)").activeInHierarchy);

        // The answer survives a restart: no dialog comes back, and Vungle is started with the
        // saved refusal.
        Launch.Restart();
        Assert.False(Find("Consent-Dialogue(Clone)").activeInHierarchy);
        Assert.Contains("Vungle: initializing app vungle-gp-app, consent Denied", Debug.Lines);
    }

    [Fact]
    public void EachScenePicksANetworkAdAHouseAdOrBothInTurn()
    {
        Started();
        // Six scenes load in turn: LevelSelection, MainMenu, LevelSelection, PlayerSelection,
        // LevelSelection, MainMenu. LevelSelection gives network sequence 1 each time and
        // PlayerSelection gives the house ad. MainMenu gives its network ad on the first visit and
        // the house ad on the second.
        string[] picks = Picks(() => Launch.Run("tap PlayLevels", "wait 2", "tap Back", "wait 2", "tap PlayLevels", "wait 2",
            "tap Next", "wait 2", "tap Back", "wait 2", "tap Back", "wait 2"));
        Assert.Equal(new[]
        {
            Network + "1 | Scene : LevelSelection", Network + "0 | Scene : MainMenu", Network + "1 | Scene : LevelSelection",
            House + "PlayerSelection", Network + "1 | Scene : LevelSelection", House + "MainMenu",
        }, picks);
    }

    [Fact]
    public void SequencesShowByIndexAlternateHideAndReward()
    {
        Started();
        string output = Logged(() =>
        {
            Kit.ShowBannerAd(0);
            // Showing index 1 twice uses two networks: Audience Network first, then AdColony,
            // whose pick is logged as the inverted order of the same sequence.
            Kit.ShowInterstitialAd(1);
            Kit.ShowInterstitialAd(1);
            Kit.ShowNativeAd(0);
            Launch.Run("wait 0.1");
        });
        Assert.Contains("AdMob: banner admob-gp-banner shown at Bottom", output);
        Assert.Contains("Audience Network: interstitial fb-gp-interstitial shown\n", output);
        Assert.Contains("AdColony: interstitial adcolony-gp-zone shown\n", output);
        Assert.Contains("EasyMonetizer: Displaying Primary (Inverted) network (ADCOLONYVIDEOINTERSTITIAL)", output);
        EM_FacebookNativeAd native = UnityEngine.Object.FindObjectOfType<EM_FacebookNativeAd>();
        Assert.Equal("Install", native.NativeUI.callToActionButton.GetComponentInChildren<Text>().text);
        Assert.Equal(1f, native.NativeCanvas.alpha);

        Assert.Contains("Facebook Banner Destroyed.", Logged(() =>
        {
            Kit.HideBannerAd();
            Kit.HideNativeAd();
            Launch.Run("wait 0.1");
        }));
        // This is compared with == rather than Assert.Null because a destroyed Unity object still
        // exists as a C# reference, and only Unity's overloaded equality reports it as null.
        Assert.True(native == null);
        Assert.True(Kit.IsRewardedVideoAvailable(0));
        // Logged wraps only the call, with no wait, so the reward callback must arrive during
        // ShowRewardedVideoAd itself.
        Assert.Contains("Rewarded video call back Received.", Logged(() => Kit.ShowRewardedVideoAd(0)));

        // After the hide, on through the scenes to the loading screen, whose row names native sequence 1.
        output = Launch.Run(new[] { "wait 4" }.Concat(Launch.MenusToLevel1).ToArray());
        Assert.Contains("Scene loaded: LoadingScreen", output);
        Assert.DoesNotContain("Exception", output);
        Assert.DoesNotContain("Please specify", output);
    }

    [Fact]
    public void AnalyticsSendsScenesLevelsAndHouseAdEvents()
    {
        Started();
        // The script plays survival to the end of a 62-second wait, taps and dismisses the house
        // interstitial on PlayerSelection, then leaves a level running for 125 seconds. The
        // asserts only check that each kind of event appears, not its order.
        Launch.Run("tap PlaySurvival", "wait 3", "tap HideBrief", "wait 62", "tap GameCompleteContinue", "wait 6",
            "tap PlayLevels", "wait 2", "tap Next", "wait 3", "tap InterstitialImage", "tap InterstitialDismiss", "wait 1",
            "tap Play", "wait 6", "tap HideBrief", "wait 125");
        var events = GameAnalyticsSDK.GameAnalytics.Events;
        Assert.Contains("Progression:Start:GamePlay", events);
        Assert.Contains("Progression:Complete:1", events);
        Assert.Contains(events, e => e.StartsWith("Progression:Fail:"));
        Assert.Contains(events, e => e.StartsWith("Design:RavenAds:Interstitial:") && e.EndsWith(":AndroidShown"));
        Assert.Contains(events, e => e.StartsWith("Design:RavenAds:Interstitial:") && e.EndsWith(":AndroidClicked"));
    }

    [Fact]
    public void DemoButtonsRunTheKit()
    {
        Started();
        string output = Launch.Run("tap ShowBanner", "tap HideBanner", "tap ShowInterstitial", "tap ShowRewarded", "tap ShowNative",
            "tap HideNative");
        Assert.DoesNotContain("No button", output);
        Assert.Contains("EasyMonetizer: Displaying Primary network (ADMOBBANNER)", output);
        Assert.Contains("EasyMonetizer: Hide Banner Ads", output);
        Assert.Contains("EasyMonetizer: Displaying Primary network (ADMOBSTATICNTERSTITIAL)", output);
        Assert.Contains("Rewarded video call back Received.", output);
        Assert.Contains("Audience Network: native ad fb-gp-native shown", output);
        Assert.Null(UnityEngine.Object.FindObjectOfType<EM_FacebookNativeAd>());
        // The native ad is requested again after the hide; the reload then destroys its panel.
        output = Launch.Run("wait 4", "tap ReloadScene", "wait 1");
        Assert.Contains("Scene loaded: MainMenu", output);
        Assert.DoesNotContain("Exception", output);

        output = Launch.Run("tap ShowHouseInterstitial", "tap ShowHeyzapInterstitial", "tap ShowHouseNative", "tap HideHouseNative",
            "tap HideHouseIcon");
        Assert.DoesNotContain("No button", output);
        // HideHouseIcon leaves no icon ad object. ShowHouseIcon then makes one again, and
        // ShowConsent brings the dialog back even though consent was already given.
        Assert.Null(UnityEngine.Object.FindObjectOfType<IconAdFunctionality>());
        Launch.Run("tap ShowHouseIcon", "tap ShowConsent");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<IconAdFunctionality>());
        Assert.True(Find("Consent-Dialogue(Clone)").activeInHierarchy);
    }

    [Theory]
    [InlineData("ConsentAccept", "0")]
    [InlineData("ConsentDecline", "1")]
    public void AdMobAsksForNonPersonalizedAdsOnlyWithoutConsent(string answer, string npa)
    {
        Launch.Fresh();
        Launch.Run("tap " + answer);
        // The flag is read from the rewarded video request as soon as the dialog is answered, with
        // no wait: accepting gives "0" and declining gives "1".
        Assert.Equal(npa, GoogleMobileAds.Api.RewardBasedVideoAd.Instance.Request.Extras["npa"]);
    }

    [Fact]
    public void UnansweredConsentAsksAgainAndAcceptingGivesConsent()
    {
        Launch.Fresh();
        // Restarting before any answer counts as no answer: the dialog shows again, and the kit
        // stays uninitialized until consent is accepted.
        Launch.Restart();
        Assert.True(Find("Consent-Dialogue(Clone)").activeInHierarchy);
        Assert.False(Kit.IsInitialized());
        Assert.Contains("GDPR consent 1", Launch.Run("tap ConsentAccept"));
        Assert.Equal(Vungle.Consent.Accepted, Vungle.ConsentStatus);
    }

    [Theory]
    [InlineData(BrandNames.QuavoTix, "http://publisher-d.example/privacy.html")]
    [InlineData(BrandNames.IxdaVo, "http://publisher-f.example/Privacy.html")]
    public void PrivacyPageFollowsTheBrand(BrandNames brand, string page)
    {
        Launch.Fresh();
        ((EMSettings)Resources.Load("BrireLio/EasyMonetizer/EMSettings")).Brand = brand;
        Assert.Contains("OpenURL: " + page, Launch.Run("tap ConsentPrivacyPolicy"));
    }

    [Fact]
    public void TheNativeAdKeepsOnePanelWhenShownAgainOrRequestedAgain()
    {
        Started();
        // Showing twice and then hiding once leaves no panel, so the second show did not add a
        // second one.
        Launch.Run("tap ShowNative", "tap ShowNative", "tap HideNative");
        Assert.Null(UnityEngine.Object.FindObjectOfType<EM_FacebookNativeAd>());
        // The hide requests the native ad again after 3 seconds.
        Launch.Run("wait 4", "tap ShowNative", "tap HideNative");
        Assert.Null(UnityEngine.Object.FindObjectOfType<EM_FacebookNativeAd>());
    }

    [Fact]
    public void AdColonySetUpAgainKeepsOneSetOfHandlers()
    {
        Started();
        // What a failed configuration, or a request before it completed, does: set the network up again.
        Kit.GetComponent<EM_AdColony>().InitializeNetwork(EMSettings.FetchAdColonyIDs(), true);
        EMSettings.ResetNetworkSequences();
        EMSettings.OverrideInterstitialNetworkSequence(false, 0, (int)InterstitialAdSequence.AdvertType.ADCOLONYVIDEOINTERSTITIAL, 0);
        // Only the OnOpened lines are counted: a single line means the second InitializeNetwork
        // did not add another set of handlers on top of the first.
        string[] opened = Logged(() => Kit.ShowInterstitialAd(0)).Split('\n').Where(l => l.Contains("AdColony.Ads.OnOpened called")).ToArray();
        Assert.Single(opened);
    }

    [Fact]
    public void AFailedPrimaryFallsToTheSecondary()
    {
        Started();
        EMSettings.ResetNetworkSequences();
        // Each override has a primary that gives no ad, logged as NONE, so banner, interstitial
        // and rewarded video must each land on their secondary network.
        EMSettings.OverridBannerNetworkSequence(false, 0, 0, 3);
        EMSettings.OverrideInterstitialNetworkSequence(false, 0, 0, 7);
        EMSettings.OverrideRewardedVideoNetworkSequence(false, 0, 0, 3);
        string output = Logged(() => { Kit.ShowBannerAd(0); Kit.ShowInterstitialAd(0); Kit.ShowRewardedVideoAd(0); });
        Assert.Contains("Audience Network: banner fb-gp-banner shown at BOTTOM", output);
        Assert.Contains("Primary network (NONE) failed. Displaying secondary ad network (FACEBOOKBANNER)", output);
        Assert.Contains("Vungle: ad vungle-gp-interstitial shown", output);
        Assert.Contains("Audience Network: rewarded video fb-gp-rewarded shown", output);
    }

    [Fact]
    public void AlternatingSequencesTakeTurnsAndFallBack()
    {
        Started();
        EMSettings.ResetNetworkSequences();
        // With alternation on, each call swaps the order of the sequence. The second interstitial
        // tries the override's secondary first, which the log names NONE, and it falls back to
        // AdMob, logged as Secondary (Inverted). The third interstitial is back in plain order,
        // and the second rewarded video begins with AdMob.
        EMSettings.OverrideInterstitialNetworkSequence(true, 0, 1, 0);
        EMSettings.OverrideRewardedVideoNetworkSequence(true, 0, 5, 1);
        string[] picks = Logged(() =>
        {
            for (int i = 0; i < 3; i++)
                Kit.ShowInterstitialAd(0);
            Kit.ShowRewardedVideoAd(0);
            Kit.ShowRewardedVideoAd(0);
        }).Split('\n').Where(l => l.Contains("network (")).ToArray();
        Assert.Equal(new[]
        {
            "EasyMonetizer: Displaying Primary network (ADMOBSTATICNTERSTITIAL)",
            "EasyMonetizer: Primary network (NONE) failed. Displaying Secondary (Inverted) ad network (ADMOBSTATICNTERSTITIAL)",
            "EasyMonetizer: Displaying Primary network (ADMOBSTATICNTERSTITIAL)",
            "EasyMonetizer: Displaying Primary network (UNTIYADSREWARDEDVIDEO)",
            "EasyMonetizer: Displaying Primary (Inverted) network (ADMOBREWARDEDVIDEO)",
        }, picks);
    }

    [Fact]
    public void AnIndexWithNoSequenceShowsNothing()
    {
        Started();
        // Indices beyond the configured sequences each log their own "Please specify" line and
        // show nothing on any network.
        string output = Logged(() => { Kit.ShowBannerAd(1); Kit.ShowInterstitialAd(2); Kit.ShowRewardedVideoAd(1); Kit.ShowNativeAd(2); });
        Assert.Contains("Please specify a sequence(Banner) at index: (1) in EMSettings !", output);
        Assert.Contains("Please specify a sequence(Interstitial) at index: (2) in EMSettings !", output);
        Assert.Contains("Please specify a sequence(Rewarded Video) at index: (1) in EMSettings !", output);
        Assert.Contains("Please specify a sequence(Native Ad) at index: (2) in EMSettings !", output);
        Assert.DoesNotContain(" shown", output);
    }

    [Fact]
    public void RemovedAdsShowNoSceneAdOrBanner()
    {
        Started();
        SaveData.Instance.RemoveAds = true;
        // With RemoveAds set, every ad type under either flag value, and the banner as well, log
        // no scene pick and no shown ad.
        string output = Logged(() =>
        {
            foreach (AdTypes type in Enum.GetValues<AdTypes>())
                AdsManager.ShowAds(0, true, type, Scenes.MainMenu);
            AdsManager.ShowAds(0, false, AdTypes.NetworkAd, Scenes.MainMenu);
            AdsManager.ShowBanner(0);
        });
        Assert.DoesNotContain("Advertisement", output);
        Assert.DoesNotContain(" shown", output);
    }

    [Fact]
    public void AmazonDevicesGetAmazonIdsAndAlwaysTheNetworkAd()
    {
        Launch.Fresh();
        // The device model alone switches the kit to the Amazon app ids. A cross-promo scene and a
        // scene set to both then each pick network sequence 1.
        SystemInfo.deviceModel = "Amazon KFTRWI";
        Assert.Contains("AdMob: initialized with app id admob-az-app", Launch.Run("tap ConsentAccept", "wait 6"));
        string[] picks = Picks(() =>
        {
            AdsManager.ShowAds(1, true, AdTypes.CrossPromo, Scenes.PlayerSelection);
            AdsManager.ShowAds(1, false, AdTypes.Both, Scenes.PlayerSelection);
        });
        Assert.Equal(new[] { Network + "1 | Scene : PlayerSelection", Network + "1 | Scene : PlayerSelection" }, picks);
    }

    [Fact]
    public void HouseAdCountersPickTheHouseAdAndSaveOnReset()
    {
        Started();
        // With RavenAdsCounter at 2, the first call picks the house ad and the second the network
        // ad, leaving the counter at 1. The save made along the way holds Coins 7, so the
        // counter's reset writes SaveData to PlayerPrefs.
        SaveData.Instance.RavenAdsCounter = 2;
        SaveData.Instance.Coins = 7;
        Assert.Equal(new[] { House + "MainMenu", Network + "0 | Scene : MainMenu" },
            Picks(() => { AdsManager.ShowAds(0, true, AdTypes.Both, Scenes.MainMenu); AdsManager.ShowAds(0, true, AdTypes.Both, Scenes.MainMenu); }));
        Assert.Equal(1, SaveData.Instance.RavenAdsCounter);
        Assert.Contains("\"Coins\":7", PlayerPrefs.GetString("SaveData"));

        // A conditional counter of 5 makes a call with the flag false and NetworkAd show the house
        // ad without saving. The next such call picks nothing, leaves that counter at 1 and saves,
        // so Coins 9 is stored only then.
        SaveData.Instance.RavenAdsConditionalCounter = 5;
        SaveData.Instance.Coins = 9;
        Assert.Equal(new[] { House + "MainMenu" }, Picks(() => AdsManager.ShowAds(0, false, AdTypes.NetworkAd, Scenes.MainMenu)));
        Assert.Equal(1, SaveData.Instance.RavenAdsCounter);
        Assert.DoesNotContain("\"Coins\":9", PlayerPrefs.GetString("SaveData"));
        Assert.Empty(Picks(() => AdsManager.ShowAds(0, false, AdTypes.NetworkAd, Scenes.MainMenu)));
        Assert.Equal(1, SaveData.Instance.RavenAdsConditionalCounter);
        Assert.Contains("\"Coins\":9", PlayerPrefs.GetString("SaveData"));
    }
}
