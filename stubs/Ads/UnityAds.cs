// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements.Advertisement): not an ad network, only
// the members that the game calls. With allowPrecache on it holds a video once initialised, and a
// new one after each show, while `fill` is on.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>Whether the network has an ad to give; a test turns it off to see the fallback.</summary>
        public static bool fill = true;
        static bool ready;

        public static bool isSupported => true;
        public static bool allowPrecache { get; set; }

        public static void Initialize(string appId, bool testMode)
        {
            Console.WriteLine("Unity Ads initialised with " + appId);
            ready = allowPrecache && fill;
        }

        public static bool isReady() => ready;

        public static void Show()
        {
            if (ready) Console.WriteLine("Unity Ads video shows");
            ready = allowPrecache && fill;
        }
    }
}
