// Stand-in for the Heyzap Unity SDK (HeyzapAds, HZInterstitialAd, HZVideoAd, HZIncentivizedAd): not
// an ad network, only the members that the game calls. Each ad kind holds an ad per tag once asked
// to fetch one while its `fill` is on.
using System;
using System.Collections.Generic;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int options) => Console.WriteLine("Heyzap started with " + publisherId);
}

public abstract class HZAd<TKind>
{
    /// <summary>Whether the network has this kind of ad to give; a test turns it off to see the fallback.</summary>
    public static bool fill = true;
    static readonly HashSet<string> fetched = new HashSet<string>();

    public static void fetch(string tag)
    {
        if (fill) fetched.Add(tag);
        else fetched.Remove(tag);
    }

    public static bool isAvailable(string tag) => fetched.Contains(tag);

    public static void show(string tag)
    {
        if (fetched.Remove(tag)) Console.WriteLine("Heyzap " + typeof(TKind).Name + " shows");
    }
}

public class HZInterstitialAd : HZAd<HZInterstitialAd> { }

public class HZVideoAd : HZAd<HZVideoAd> { }

public class HZIncentivizedAd : HZAd<HZIncentivizedAd> { }
