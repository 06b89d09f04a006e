// Stand-in for the Chartboost Unity SDK: not an ad network, only the members that the game calls.
// It holds an interstitial or a rewarded video once asked to cache one while `fill` is on.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        /// <summary>Whether the network has an ad to give; a test turns it off to see the fallback.</summary>
        public static bool fill = true;
        static bool interstitial, rewardedVideo;

        public static void cacheInterstitial(CBLocation location) => interstitial = fill;
        public static bool hasInterstitial(CBLocation location) => interstitial;

        public static void showInterstitial(CBLocation location)
        {
            if (interstitial) Console.WriteLine("Chartboost interstitial shows");
            interstitial = false;
        }

        public static void cacheRewardedVideo(CBLocation location) => rewardedVideo = fill;
        public static bool hasRewardedVideo(CBLocation location) => rewardedVideo;

        public static void showRewardedVideo(CBLocation location)
        {
            if (rewardedVideo) Console.WriteLine("Chartboost rewarded video shows");
            rewardedVideo = false;
        }
    }
}
