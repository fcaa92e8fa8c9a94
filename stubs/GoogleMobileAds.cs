// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): banners and interstitials that show nothing.
using System;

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
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) { }

        public void Destroy()
        {
            Console.WriteLine("[reklam] banner kaldırıldı");
        }
    }

    public class InterstitialAd
    {
        private bool loaded;
        public InterstitialAd(string adUnitId) { }

        /// <summary>
        /// Loads at once here; the real SDK loads asynchronously and may fail, so IsLoaded can stay
        /// false.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Console.WriteLine("[reklam] geçiş reklamı gösterildi");
        }
    }
}
