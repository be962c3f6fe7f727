/*
 * Keeps one persistent ad controller, reached through Instace by the menu and AdInitialization. It
 * starts the ad SDKs and picks which network's full-screen ad to show by trying them in a fixed
 * order. It also creates or removes AdMob banner and native views at fixed screen positions. Unit
 * IDs come from AdInitialization's static fields, so AdInitialization.Awake must run before any
 * Show call that builds a view. The AdMob interstitial exists only after LoadInterstitial, and
 * every IsLoaded check depends on that call.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using Heyzap;
using UnityEngine.Advertisements;

public class AdsManagerLhr : MonoBehaviour
{
    /// <summary>
    /// Shared singleton reference, set by the first Awake or by the first Instace lookup, whichever
    /// comes first.
    /// </summary>
    static AdsManagerLhr _instance;
    public static AdsManagerLhr Instace
    {
        get
        {
            // The lookup covers callers that reach Instace before this component's Awake has run;
            // the object it finds is then kept across scene loads as well.
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdsManagerLhr>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
    /// <summary>
    /// The first instance claims the singleton and survives scene changes. Any later copy, such as
    /// one in a reloaded scene, destroys its whole GameObject, so only one manager handles ads.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Shows the first ready ad in this order: Unity Ads, Heyzap, AppLovin rewarded, then the AdMob
    /// interstitial. The last branch does nothing if the interstitial has not loaded, because
    /// ShowInterstitial checks IsLoaded itself.
    /// </summary>
    public void ShowUnityHeyzapAppLovinAdmob()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            ShowRewardAppLovin();
        }
        else
        {
            ShowInterstitial();
        }
    }
    /// <summary>
    /// Here the order is Heyzap, AdMob, Unity Ads, then AppLovin rewarded. The final call does
    /// nothing when no rewarded ad is ready.
    /// </summary>
    public void ShowHeyzapAdmobUnityApplovin()
    {
        if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
        else if (interstitial.IsLoaded())
        {
            ShowInterstitial();
        }
        else if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            ShowRewardAppLovin();
        }
    }
    /// <summary>
    /// Same pattern without Heyzap: Unity Ads first, then AdMob, then AppLovin rewarded.
    /// </summary>
    public void ShowUnityAdmobAppLovin()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else if (interstitial.IsLoaded())
        {
            ShowInterstitial();
        }
        else
        {
            ShowRewardAppLovin();
        }
    }
    public void ShowRewardAppLovin()
    {
        if(AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
    }
    public void LoadRewardAppLovin()
    {
        AppLovin.LoadRewardedInterstitial();
    }
    public void ShowAppLovin()
    {
        if(AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
            // Queues the next interstitial straight after showing, so the HasPreloadedInterstitial
            // check can pass next time.
            AppLovin.PreloadInterstitial();
        }
    }
    public void LoadAppLovin(string id)
    {
        AppLovin.SetSdkKey(id);
        // The listener is named by this GameObject's name, which is how AppLovin events reach
        // onAppLovinEventReceived on this object.
        AppLovin.SetUnityAdListener(gameObject.name);
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
    }
    /// <summary>
    /// Matches AppLovin event strings by substring. The hidden-rewarded event reloads the rewarded
    /// ad, so ShowRewardAppLovin can succeed again later.
    /// </summary>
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
            AppLovin.LoadRewardedInterstitial();
        }
    }

    /// <summary>
    /// One slot per screen position. Null means no view is there, and both the Show and Destroy
    /// methods rely on that.
    /// </summary>
    NativeExpressAdView smallnativeTopLeft;
    NativeExpressAdView smallnativeTopRight;
    NativeExpressAdView smallnativeTopCentre;
    NativeExpressAdView largenativeTopLeft;
    NativeExpressAdView largenativeTopRight;
    NativeExpressAdView largenativeBottomLeft;
    NativeExpressAdView largenativeBottomRight;
    /// <summary>
    /// Each Show method creates and loads a view only when its slot is empty, so repeated calls
    /// never stack a second ad in the same spot. To replace a view, call the matching Destroy
    /// method first.
    /// </summary>
    public void ShowNativeSmallTopCentre()
    {
        if (smallnativeTopCentre == null)
        {
            string unitId = AdInitialization.smallnativeId;
            // Small native ads are 280 by 80, and all three positions share the one small unit ID.
            smallnativeTopCentre = new NativeExpressAdView(unitId, new AdSize(280, 80), AdPosition.Top);
            smallnativeTopCentre.LoadAd(new AdRequest.Builder().Build());
        }
    }
    public void ShowNativeSmallTopLeft()
    {
        if (smallnativeTopLeft == null)
        {
            string unitId = AdInitialization.smallnativeId;
            smallnativeTopLeft = new NativeExpressAdView(unitId, new AdSize(280, 80), AdPosition.TopLeft);
            smallnativeTopLeft.LoadAd(new AdRequest.Builder().Build());
        }
    }
    public void ShowNativeSmallTopRight()
    {
        if (smallnativeTopRight == null)
        {
            string unitId = AdInitialization.smallnativeId;
            smallnativeTopRight = new NativeExpressAdView(unitId, new AdSize(280, 80), AdPosition.TopRight);
            smallnativeTopRight.LoadAd(new AdRequest.Builder().Build());
        }
    }
    public void ShowNativeLargeBottomLeft()
    {
        if (largenativeBottomLeft == null)
        {
            string unitId = AdInitialization.largenativeId1;
            // Large native ads are 280 by 250. The left-hand positions use the first large ID and
            // the right-hand ones use the second.
            largenativeBottomLeft = new NativeExpressAdView(unitId, new AdSize(280, 250), AdPosition.BottomLeft);
            largenativeBottomLeft.LoadAd(new AdRequest.Builder().Build());
        }
    }
    public void ShowNativeLargeBottomRight()
    {
        if (largenativeBottomRight == null)
        {
            string unitId = AdInitialization.largenativeId2;
            largenativeBottomRight = new NativeExpressAdView(unitId, new AdSize(280, 250), AdPosition.BottomRight);
            largenativeBottomRight.LoadAd(new AdRequest.Builder().Build());
        }
    }
    public void ShowNativeLargeTopRight()
    {
        if (largenativeTopRight == null)
        {
            string unitId = AdInitialization.largenativeId2;
            largenativeTopRight = new NativeExpressAdView(unitId,new AdSize(280,250), AdPosition.TopRight);
            largenativeTopRight.LoadAd(new AdRequest.Builder().Build());
        }
    }
    public void ShowNativeLargeTopLeft()
    {
        if (largenativeTopLeft == null)
        {
            string unitId = AdInitialization.largenativeId1;
            largenativeTopLeft = new NativeExpressAdView(unitId, new AdSize(280, 250), AdPosition.TopLeft);
            largenativeTopLeft.LoadAd(new AdRequest.Builder().Build());
        }
    }
    /// <summary>
    /// Each Destroy method releases the view and clears its slot, so the matching Show method will
    /// build a new one. On an empty slot it does nothing.
    /// </summary>
    public void DestroyNativeSmallTopCentre()
    {
        if (smallnativeTopCentre != null)
        {
            smallnativeTopCentre.Destroy();
            smallnativeTopCentre = null;
        }
    }
    public void DestroyNativeSmallTopLeft()
    {
        if (smallnativeTopLeft != null)
        {
            smallnativeTopLeft.Destroy();
            smallnativeTopLeft = null;
        }
    }
    public void DestroyNativeSmallTopRight()
    {
        if (smallnativeTopRight != null)
        {
            smallnativeTopRight.Destroy();
            smallnativeTopRight = null;
        }
    }
    public void DestroyNativeLargeTopRight()
    {
        if (largenativeTopRight != null)
        {
            largenativeTopRight.Destroy();
            largenativeTopRight = null;
        }
    }
    public void DestroyNativeLargeTopLeft()
    {
        if (largenativeTopLeft != null)
        {
            largenativeTopLeft.Destroy();
            largenativeTopLeft = null;
        }
    }
    public void DestroyNativeLargeBottomRight()
    {
        if (largenativeBottomRight != null)
        {
            largenativeBottomRight.Destroy();
            largenativeBottomRight = null;
        }
    }
    public void DestroyNativeLargeBottomLeft()
    {
        if (largenativeBottomLeft != null)
        {
            largenativeBottomLeft.Destroy();
            largenativeBottomLeft = null;
        }
    }

    BannerView bannerView;
    InterstitialAd interstitial;
    /// <summary>
    /// Shows the AdMob interstitial only once it has loaded, then immediately builds and loads a
    /// new one from AdInitialization.interstitialID for the next call.
    /// </summary>
    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            LoadInterstitial(AdInitialization.interstitialID);
        }
    }
    /// <summary>
    /// Replaces the interstitial field with a new ad and starts loading it; IsLoaded stays false
    /// until the request completes.
    /// </summary>
    public void LoadInterstitial(string id)
    {
        interstitial = new InterstitialAd(id);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
    /// <summary>
    /// Each call destroys any existing banner before creating a new one at the top, so switching
    /// between top and bottom never leaves two banners showing.
    /// </summary>
    public void ShowBannerAtTop()
    {
        string unitId = AdInitialization.bannerId;
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = new BannerView(unitId, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        bannerView.Show();
    }
    public void ShowBannerAtBottom()
    {
        string unitId = AdInitialization.bannerId;
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        // Same as ShowBannerAtTop but anchored to the bottom edge; both methods share the one
        // bannerView slot.
        bannerView = new BannerView(unitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        bannerView.Show();
    }

    public void LoadHeyzap(string id)
    {
        // Starts Heyzap with no extra option flags; the HZInterstitialAd calls above depend on
        // this having run.
        HeyzapAds.Start(id, HeyzapAds.FLAG_NO_OPTIONS);
    }
    public void ShowHeyzap()
    {
        Heyzap.HZInterstitialAd.Show();
    }

    public void LoadUnityAd(string id)
    {
        UnityEngine.Advertisements.Advertisement.Initialize(id);
    }
    public void ShowUnityAd()
    {
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
    }
}
