// Stand-in for the Heyzap SDK, written for this project: the network can't be reached here. Its
// interstitial is available once started with a publisher id, and stays available.
namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options) => HZInterstitialAd.ad.Load(publisherId);
    }

    public static class HZInterstitialAd
    {
        internal static readonly Ad ad = new Ad("Heyzap interstitial");

        public static void Show() => ad.Show(false);
        public static bool IsAvailable() => ad.ready;
    }
}
