// Stand-in for the AdMob SDK (GoogleMobileAds.Api), written for this project: the network can't be
// reached here. Only the members that the scripts call; a request for an empty unit id fails to load.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        readonly int width, height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public override string ToString() => $"{width}x{height}";
    }

    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    /// <summary>A banner is on screen once loaded, as AdMob's are, until it is destroyed.</summary>
    public class BannerView
    {
        readonly string unitId;
        readonly Ad ad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            unitId = adUnitId;
            ad = new Ad($"AdMob banner {adSize} at {position}");
        }

        public void LoadAd(AdRequest request) => ad.Load(unitId);
        public void Show() => ad.Show(false);
        public void Destroy() => ad.Destroy();
    }

    /// <summary>A native ad is on screen once loaded, until it is destroyed.</summary>
    public class NativeExpressAdView
    {
        readonly string unitId;
        readonly Ad ad;

        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position)
        {
            unitId = adUnitId;
            ad = new Ad($"AdMob native {adSize} at {position}");
        }

        public void LoadAd(AdRequest request) => ad.Load(unitId);
        public void Show() => ad.Show(false);
        public void Destroy() => ad.Destroy();
    }

    /// <summary>An interstitial is spent by its show.</summary>
    public class InterstitialAd
    {
        readonly string unitId;
        readonly Ad ad = new Ad("AdMob interstitial");

        public InterstitialAd(string adUnitId) => unitId = adUnitId;

        public void LoadAd(AdRequest request) => ad.Load(unitId);
        public bool IsLoaded() => ad.ready;
        public void Show() => ad.Show(true);
    }
}
