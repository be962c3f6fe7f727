/*
 * Copies the ad unit IDs and keys set in the Inspector into static fields, then starts each ad
 * network through the AdsManagerLhr singleton.
 */
using UnityEngine;

public class AdInitialization : MonoBehaviour
{
    [SerializeField]
    string HeyzapId;
    [SerializeField]
    string UnityId;
    [SerializeField]
    string InterstitialId;
    [SerializeField]
    string BannerId;
    [SerializeField]
    string NativeSmallId;
    [SerializeField]
    string NativeLarge1;
    [SerializeField]
    string NativeLarge2;
    [SerializeField]
    string AppLovinSdkKey;

    /// <summary>
    /// AdsManagerLhr reads these when it builds banner, native and interstitial views, so they must
    /// be filled here before any of those calls.
    /// </summary>
    public static string bannerId, smallnativeId, largenativeId1, largenativeId2, interstitialID;
    void Awake()
    {
        Time.timeScale = 1;
        interstitialID = InterstitialId;
        bannerId = BannerId;
        smallnativeId = NativeSmallId;
        largenativeId1 = NativeLarge1;
        largenativeId2 = NativeLarge2;

        AdsManagerLhr.Instace.LoadHeyzap(HeyzapId);
        AdsManagerLhr.Instace.LoadUnityAd(UnityId);
        AdsManagerLhr.Instace.LoadInterstitial(InterstitialId);
        AdsManagerLhr.Instace.LoadAppLovin(AppLovinSdkKey);
        // Rewarded loading comes after LoadAppLovin, which sets the SDK key and initializes the
        // SDK first.
        AdsManagerLhr.Instace.LoadRewardAppLovin();
    }
}
