/*
 * RequestInterstitial creates and starts loading both a bottom banner and an interstitial.
 * ShowInterstitial shows the interstitial only once it reports loaded, and it must come after
 * RequestInterstitial, since before then the field is null.
 */
using GoogleMobileAds.Api;

public class GoogleADManager
{
    public static BannerView bannerView;
    private static InterstitialAd interstitial;

    public static void RequestInterstitial()
    {
        bannerView = new BannerView("YOUR_ADMOB_BANNER_ID", AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
        interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public static void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
