using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using AdServer;
using BrireLio.EasyMonetizer;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using UnityEngine;
using Xunit;
using Interstitial = BrireLio.EasyMonetizer.InterstitialAdSequence.AdvertType;

/// <summary>Remote ad configuration and cross-promotion, with the ad server stand-in.</summary>
public class CrossPromoTests
{
    static string RunThrough(IWebProxy proxy, params string[] commands)
    {
        // The proxy is restored in finally, so a failing command cannot leave later steps or tests
        // sent through a proxy that is about to stop.
        IWebProxy server = HttpClient.DefaultProxy;
        HttpClient.DefaultProxy = proxy;
        try
        {
            return Launch.Run(commands);
        }
        finally
        {
            HttpClient.DefaultProxy = server;
        }
    }

    static void AssertLocalSettings()
    {
        Assert.Equal(AdTypes.Both, GDKSettings.GetCurrentSceneAdType(Scenes.PlayerSelection));
        Assert.Equal(Interstitial.UNITYADSVIDEOINTERSTITIAL, EMSettings.GetPrimaryInterstitialAdSequence(1));
    }

    [Fact]
    public void ServerFlagsSceneAdsAndNetworkSequencesAreApplied()
    {
        Launch.ToMainMenu();
        string printed = Launch.Run("tap ConsentAccept", "wait 1", "tap PlayLevels", "wait 2", "tap Next", "wait 3");
        Assert.Contains("Displaying Primary network (FACEBOOKINTERSTITIAL)", printed);
        Assert.Contains("Show House Advertisement (Raven) Called ----------> Scene : PlayerSelection", printed);
        // A successful start turns test mode on and removes the Initializer object, which stays
        // when the reply is short.
        Assert.True(EMSettings.IsTestModeEnabled());
        Assert.Null(GameObject.Find("Initializer"));
    }

    [Fact]
    public void HouseAdsAreFetchedCachedShownOpenedAndDismissed()
    {
        Launch.ToMainMenu();
        Launch.Run("tap ConsentAccept", "wait 1", "tap ShowHouseIcon", "tap IconImage", "tap ShowHouseInterstitial", "wait 3");
        // One icon image and two interstitial images are kept as files under DataPath.
        Assert.True(Directory.GetFiles(Launch.DataPath, "*_ICON.png").Length == 1 && Directory.GetFiles(Launch.DataPath, "*_INTERSTITIAL.png").Length == 2);
        GameObject dismiss = Engine.FindAny("InterstitialDismiss");
        Assert.True(dismiss.activeSelf);
        // The open interstitial pauses audio. Dismissing it destroys the dismiss button, leaves a
        // time scale of 1 and unpauses audio.
        Assert.True(AudioListener.pause);
        Launch.Run("tap InterstitialImage", "tap InterstitialDismiss", "tap ShowHouseNative", "tap NativeImage");
        Assert.True(dismiss == null && Time.timeScale == 1 && !AudioListener.pause);
        // There are five RavenAds events, with three clicks, one for each tapped image. Each
        // click's fourth colon-separated field, with spaces removed and lowercased, must appear in
        // the URL opened at the same position, so a field Ab Cd must be found as abcd.
        Assert.Equal(5, GameAnalyticsSDK.GameAnalytics.Events.Count(e => e.StartsWith("Design:RavenAds:")));
        string[] clicks = GameAnalyticsSDK.GameAnalytics.Events.Where(e => e.EndsWith("Clicked")).ToArray();
        Assert.Equal(3, clicks.Length);
        for (int i = 0; i < 3; i++)
            Assert.Contains(clicks[i].Split(':')[3].Replace(" ", "").ToLower(), Application.OpenedURLs[i]);
    }

    [Fact]
    public async Task FailedImageDownloadsAreFetchedAgainAndTheNativeAdWaitsForItsImages()
    {
        string failing = "_ICON";
        // The handler reads failing on each request, so changing it later switches which images
        // fail without restarting the server. The assignment inside Task.FromResult sets the 404
        // and gives a finished task.
        WebApplication fake = AdServerHost.Build(0, c => c.Request.Path.Value.Contains(failing) ? Task.FromResult(c.Response.StatusCode = 404) : AdServerHost.Answer(c));
        await fake.StartAsync();
        WebProxy proxy = new WebProxy(AdServerHost.ProxyUrl(fake));
        Launch.ToMainMenu();
        Assert.Contains("Failed To Fetch Icon Ad Image", RunThrough(proxy, "tap ConsentAccept", "wait 1"));
        // Outside RunThrough the proxy is back to its previous value, and the icon shows once its
        // image has been fetched again.
        Launch.Run("tap ShowHouseIcon", "wait 1", "tap ShowHouseIcon");
        Assert.NotNull(GameObject.Find("IconAd"));

        failing = "_INTERSTITIAL";
        Launch.ToMainMenu();
        Assert.Contains("Failed To Fetch Native Ad Image", RunThrough(proxy, "tap ConsentAccept", "wait 1"));
        await fake.StopAsync();
        // The server is already stopped. The native ad and the interstitial must still come up,
        // with no exception logged while they wait for their images.
        string printed = Launch.Run("tap ShowHouseNative", "wait 1", "tap ShowHouseNative", "tap ShowHouseInterstitial", "wait 1", "tap ShowHouseInterstitial");
        Assert.DoesNotContain("Exception", printed);
        Assert.NotNull(GameObject.Find("Native Ad"));
        Assert.Contains("Showing RavenAds Interstitial Ad.", printed);
    }

    [Fact]
    public void RefusedSignatureLeavesTheSettingsAndShowsNoHouseAds()
    {
        Launch.Fresh();
        ((GDKSettings)Resources.Load("BrireLio/GameDevKit/GDKSettings")).UserSignature = "refused";
        ((EMSettings)Resources.Load("BrireLio/EasyMonetizer/EMSettings")).UserSignature = "refused";
        string printed = Launch.Run("wait 4", "tap ConsentAccept", "wait 1");
        Assert.Contains("Request Failed: Invalid Signature", printed);
        Assert.Contains("EasyMonetizer: Invalid Signature: Invalid Signature", printed);
        AssertLocalSettings();
        Assert.False(GDKSettings.IsCrossPromoEnabled());
        Assert.Null(Engine.FindAny("CrossPromoInterstitialAd(Clone)"));
    }

    [Fact]
    public void UnreachableServerLeavesTheSettingsAndOnlyTheStatusFetchRetries()
    {
        // Binding port 0 and stopping at once yields a loopback port with nothing listening, so
        // each request through this proxy is refused.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        closed.Stop();
        Launch.Fresh();
        string printed = RunThrough(new WebProxy("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port), "wait 4", "tap ConsentAccept", "wait 1");
        Assert.Contains("Fetch Failed. Check internet Connection", printed);
        Assert.Contains("Sync Failed ! Check Internet Connection", printed);
        AssertLocalSettings();
        // After a minute the scene ad type has changed, so a later status fetch took effect. The
        // interstitial sequence is still the local one.
        Launch.Run("wait 60");
        Assert.Equal(AdTypes.CrossPromo, GDKSettings.GetCurrentSceneAdType(Scenes.PlayerSelection));
        Assert.Equal(Interstitial.UNITYADSVIDEOINTERSTITIAL, EMSettings.GetPrimaryInterstitialAdSequence(1));
    }

    [Fact]
    public async Task ShortSceneAdReplyLeavesTheSettingsAndTheInitializer()
    {
        // Status data is sent, but the selective sequence status is an empty array, and every
        // other path gets 404.
        WebApplication fake = AdServerHost.Build(0, c => c.Request.Path.Value.EndsWith("gameAdVarStatus.php") ? c.Response.WriteAsync("{\"showAds\":1,\"showCrossPromoAds\":1,\"testAds\":0}")
            : c.Request.Path.Value.EndsWith("fetchSelectiveSequenceAdStatus.php") ? c.Response.WriteAsync("[]") : Task.FromResult(c.Response.StatusCode = 404));
        await fake.StartAsync();
        Launch.Fresh();
        string printed = RunThrough(new WebProxy(AdServerHost.ProxyUrl(fake)), "wait 1");
        await fake.StopAsync();
        Assert.Contains("Inconsistent Data Returned.", printed);
        // Cross-promo stays enabled and the local sequence settings stand, while the Initializer
        // is kept.
        Assert.True(GDKSettings.IsCrossPromoEnabled());
        AssertLocalSettings();
        Assert.NotNull(GameObject.Find("Initializer"));
    }
}
