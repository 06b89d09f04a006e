// The one example: it does the Unity player's part for the game's boot scene. It builds the scene's
// objects as the scene would hold them, runs three seconds of frames paced in real time, and prints
// what the scripts did: the ad spots fetched from the game-data server (or the defaults), and the
// launch ad two seconds in.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

static class Play
{
    static void Main()
    {
        Application.loadedLevel = 0;
        Application.loadedLevelName = "Boot";

        InitializeSDK sdk = new GameObject("SDK").AddComponent<InitializeSDK>();
        sdk.HeyzapID = "heyzap-publisher";
        sdk.AdmobInter = "admob-interstitial-unit";
        sdk.AdmobBanner = "admob-banner-unit";
        sdk.UnityID = "unity-game";

        GameObject dbObject = new GameObject("DB");
        DB db = dbObject.AddComponent<DB>();
        db.DefaultLoad = 3;
        db.DefaultPause = 2;
        db.DefaultGameOver = 1;
        db.DefaultLevelClear = 4;
        db.DefaultReward = 6;
        dataFetchScript fetch = dbObject.AddComponent<dataFetchScript>();
        fetch.Account = "gangster";
        fetch.gameAbbrev = "gg";

        new GameObject("Ads").AddComponent<AdCallerScript>().launchAd = true;

        Stopwatch clock = Stopwatch.StartNew();
        for (double last = 0; clock.Elapsed.TotalSeconds < 3;)
        {
            Thread.Sleep(20);
            double now = clock.Elapsed.TotalSeconds;
            Engine.Frame((float)(now - last));
            last = now;
        }
        Console.WriteLine("After " + Time.frameCount + " frames: onLoad " + PlayerPrefs.GetString("onLoad") +
            ", onPause " + PlayerPrefs.GetString("onPause") + ", onGameOver " + PlayerPrefs.GetString("onGameOver") +
            ", onLevelClear " + PlayerPrefs.GetString("onLevelClear") + ", onRewardVideo " + PlayerPrefs.GetString("onRewardVideo"));
    }
}
