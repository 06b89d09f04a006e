/*
 * Runs the ad code in the stub scene: each test starts with Scene's New, adds objects with Obj,
 * advances with Frame or Run and checks the text that Printed returns for an action. The fetch
 * tests answer HTTP from a local listener with a fixed comma-separated reply. Ad spots live in
 * PlayerPrefs as strings keyed onLoad to onRewardVideo, and static fill flags decide which
 * networks have an ad.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Scene;

public class AdTests
{
    /// <summary>Starts the game-data server stand-in and points HTTP at it, as http_proxy does.</summary>
    static void Serve(string reply)
    {
        // Port 0 lets the system pick a free port, read back from LocalEndpoint once Start has
        // bound it.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() => GameDataServer.Serve(listener, reply)) { IsBackground = true }.Start();
        // DefaultProxy is process-wide and applies to HttpClient instances made after this, so
        // each WWW built later sends its request for any http URL to this listener; a second Serve
        // points later requests at a new one.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
    }

    static void Await(WWW www)
    {
        // Waits up to ten seconds and gives up without throwing; the Frame after it lets a
        // coroutine that yields on the WWW see it done.
        SpinWait.SpinUntil(() => www.isDone, 10000);
        Frame();
    }

    static dataFetchScript BootScene()
    {
        GameObject dbObject = Obj("DB");
        DB db = dbObject.AddComponent<DB>();
        // The failed-fetch test expects these two numbers as the onLoad and onRewardVideo
        // defaults, 3 and 6.
        db.DefaultLoad = 3;
        db.DefaultReward = 6;
        dataFetchScript fetch = dbObject.AddComponent<dataFetchScript>();
        fetch.Account = "gangster";
        fetch.gameAbbrev = "gg";
        Frame();
        return fetch;
    }

    static string[] Spots() => new[] { "onLoad", "onPause", "onGameOver", "onLevelClear", "onRewardVideo" }
        .Select(PlayerPrefs.GetString).ToArray();

    [Fact]
    public void AdSpotsAreFetchedFromTheGameDataServer()
    {
        New();
        Serve("1,3,2,0,7");
        dataFetchScript fetch = BootScene();
        string printed = Printed(() => Await(fetch.results));
        // The reply's fields land on the spots in order: 1 on onLoad through 7 on onRewardVideo.
        Assert.Equal(new[] { "1", "3", "2", "0", "7" }, Spots());
        Assert.Contains("On Launch = Admob", printed);
        Assert.Contains("Reward Video = Heyzap Reward", printed);

        Serve("5,0,0,0,0");
        Await(fetch.GetComponent<DB>().POST("http://www.games.example/gamedata/gangster.php?ID=gg", new Dictionary<string, string> { { "level", "3" } }));
        Assert.Equal(new[] { "5", "0", "0", "0", "0" }, Spots());
    }

    [Fact]
    public void AFailedFetchKeepsTheSavedSpotsAndFillsOnlyMissingOnesWithDefaults()
    {
        New();
        Serve("1,3,2,0,7");
        DB db = BootScene().GetComponent<DB>();
        Await(db.GET("http://www.games.example/gamedata/gangster.php?ID=gg"));
        string printed = Printed(() => Await(db.GET("http://www.games.example/missing")));
        Assert.Contains("WWW Error: 404 Not Found", printed);
        Assert.Equal(new[] { "1", "3", "2", "0", "7" }, Spots());

        // With only onPause saved, a failed fetch is expected to keep its 4, give onLoad 3 and
        // onRewardVideo 6 from BootScene, and give the other two 0.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("onPause", "4");
        Await(db.GET("http://www.games.example/missing"));
        Assert.Equal(new[] { "3", "4", "0", "0", "6" }, Spots());
    }

    [Fact]
    public void SdkStartStoresTheAdmobUnitsAndStartsHeyzapAndUnityAds()
    {
        New();
        InitializeSDK sdk = Obj("SDK").AddComponent<InitializeSDK>();
        sdk.HeyzapID = "hz";
        sdk.AdmobInter = "inter";
        sdk.AdmobBanner = "banner";
        sdk.UnityID = "unity";
        string printed = Printed(Frame);
        Assert.Contains("Heyzap started with hz", printed);
        Assert.Contains("Unity Ads initialised with unity", printed);
        Assert.Equal("inter", PlayerPrefs.GetString("AdmobInter"));
        Assert.Equal("banner", PlayerPrefs.GetString("AdmobBanner"));
    }

    static AdCallerScript Ads(bool interstitials, bool videos, string spot, string network)
    {
        New();
        InterstitialAd.fill = Chartboost.fill = HZInterstitialAd.fill = interstitials;
        HZVideoAd.fill = HZIncentivizedAd.fill = Advertisement.fill = videos;
        Advertisement.allowPrecache = true;
        Advertisement.Initialize("unity", false);
        PlayerPrefs.SetString("AdmobInter", "inter");
        PlayerPrefs.SetString("AdmobBanner", "banner");
        PlayerPrefs.SetString(spot, network);
        AdCallerScript ads = Obj("Ads").AddComponent<AdCallerScript>();
        ads.launchAd = spot == "onLoad";
        ads.displayBanner = true;
        return ads;
    }

    static string Moment(string flag)
    {
        PlayerPrefs.SetInt(flag, 1);
        return Printed(Frame);
    }

    [Fact]
    public void EachMomentShowsTheAdOfTheNetworkItsSpotNames()
    {
        AdCallerScript ads = Ads(true, true, "onLoad", "1");
        Assert.Contains("Admob banner banner shows", Printed(Frame));
        // After 1.8 seconds of play, the next frame is expected to print no ad and the one after
        // it the launch interstitial, leaving Load at 0.
        Run(1.8f);
        Assert.DoesNotContain("shows", Printed(Frame));
        Assert.Contains("Admob interstitial inter shows", Printed(Frame));
        Assert.Equal(0, PlayerPrefs.GetInt("Load"));

        PlayerPrefs.SetString("onPause", "3");
        PlayerPrefs.SetString("onGameOver", "5");
        PlayerPrefs.SetString("onLevelClear", "0");
        PlayerPrefs.SetString("onRewardVideo", "6");
        Assert.Contains("Chartboost interstitial shows", Moment("Pause"));
        Assert.Contains("Unity Ads video shows", Moment("GameOver"));
        // Spot value 0 shows nothing, while an unrecognised value such as x is expected to show
        // the same interstitial as 3.
        Assert.DoesNotContain("shows", Moment("LevelClear"));
        PlayerPrefs.SetString("onLevelClear", "x");
        Assert.Contains("Chartboost interstitial shows", Moment("LevelClear"));
        Assert.True(ads.isRewardVideo());
        Assert.Contains("Chartboost rewarded video shows", Moment("RewardVideo"));
        Assert.Contains("Admob banner banner removed", Printed(ads.destroyBanner));
    }

    [Fact]
    public void ASpotWithoutFillFallsBackInItsCodedOrderButARewardNeverFallsBackToAnInterstitial()
    {
        Ads(true, true, "onPause", "4");
        // With these two unfilled, spot 4 is expected to fall through to the Unity Ads video.
        InterstitialAd.fill = HZVideoAd.fill = false;
        Frame();
        Assert.Contains("Unity Ads video shows", Moment("Pause"));
        PlayerPrefs.SetString("onPause", "1");
        Chartboost.fill = false;
        Assert.Contains("Chartboost interstitial shows", Moment("Pause"));
        Assert.Contains("Heyzap HZInterstitialAd shows", Moment("Pause"));

        // A reward spot with no video fill and its interstitial network unfilled reports no reward
        // video, and is expected to show nothing and only print the miss.
        AdCallerScript ads = Ads(true, false, "onRewardVideo", "7");
        Chartboost.fill = false;
        Frame();
        Assert.False(ads.isRewardVideo());
        string printed = Moment("RewardVideo");
        Assert.DoesNotContain("shows", printed);
        Assert.Contains("Heyzap Reward / Chartboost Missed", printed);
        // The fill flags are static, so they are all set back to true for the tests that follow.
        InterstitialAd.fill = Chartboost.fill = HZInterstitialAd.fill = HZVideoAd.fill = HZIncentivizedAd.fill = Advertisement.fill = true;
    }
}
