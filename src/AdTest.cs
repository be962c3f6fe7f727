/*
 * Tries out each ad network on its own. Start initializes Heyzap, Unity Ads and AppLovin and
 * requests an AdMob banner, interstitial and native view. The public Show methods then display
 * those ads. Each Show method uses objects that Start created, so none of them may run before
 * Start. AppLovin events come back through onAppLovinEventReceived, which queues a new rewarded ad
 * once the shown one is hidden.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using Heyzap;

public class AdTest : MonoBehaviour
{
    NativeExpressAdView nativeExpressAdView;
    BannerView bannerView;
    InterstitialAd interstitial;
    void Start()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        RequestBanner();
        RequestInterstitial();
        RequestNativeExpressAdView();
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

        AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
        // Registers this object's name as the AppLovin listener so its events reach
        // onAppLovinEventReceived here; renaming the GameObject cuts that link.
        AppLovin.SetUnityAdListener(gameObject.name);
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
        AppLovin.LoadRewardedInterstitial();
    }

    public void ShowRewardAppLovin()
    {
        if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
    }
    public void ShowApplovin()
    {
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
            // Preloads the next interstitial right after showing, so HasPreloadedInterstitial can
            // pass again on the next call.
            AppLovin.PreloadInterstitial();
        }
    }
    void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            char[] delimiterChars = { '|' };
            string[] data = ev.Split(delimiterChars);
            double amount = double.Parse(data[1]);
            string currency = data[2];
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {

        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {

        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            // Loads a new rewarded ad after one closes, so IsIncentInterstitialReady can turn true
            // again for ShowRewardAppLovin.
            AppLovin.LoadRewardedInterstitial();
        }
    }
    public void ShowUnity()
    {
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
    }
    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
    public void ShowBanner()
    {
        // Shows the banner built in RequestBanner; bannerView is still null before Start has run.
        bannerView.Show();
    }
    public void ShowNativeAd()
    {
        nativeExpressAdView.Show();
    }
    public void ShowHeyzap()
    {
        Heyzap.HZInterstitialAd.Show();

    }
    void RequestNativeExpressAdView()
    {
        string unitId = "YOUR_ADMOB_NATIVE_AD_UNIT_ID";
        // The native view is 280 wide by 250 tall, anchored to the top of the screen.
        nativeExpressAdView = new NativeExpressAdView(unitId, new AdSize(280, 250), AdPosition.Top);
        nativeExpressAdView.LoadAd(new AdRequest.Builder().Build());
    }
    void RequestBanner()
    {
        string unitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
        bannerView = new BannerView(unitId, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }
    void RequestInterstitial()
    {
        string unitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
        interstitial = new InterstitialAd(unitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
}
