// Stand-in for the Google Mobile Ads (Admob) Unity SDK: not an ad network, only the members that
// the game calls. An interstitial holds an ad once loaded while `fill` is on; showing prints it.
using System;

namespace GoogleMobileAds.Mediation.HyprMX { }

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => Console.WriteLine("Admob banner " + adUnitId + " shows at " + position);

        public void Destroy() => Console.WriteLine("Admob banner " + adUnitId + " removed");
    }

    public class InterstitialAd
    {
        /// <summary>Whether the network has an ad to give; a test turns it off to see the fallback.</summary>
        public static bool fill = true;
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => loaded = fill;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            Console.WriteLine("Admob interstitial " + adUnitId + " shows");
            loaded = false;
        }
    }
}
