// Stand-in for the AppLovin SDK, written for this project: the network can't be reached here. Its ads
// load only after InitializeSdk with an SDK key, and a show spends them. Its events reach the object
// that SetUnityAdListener names, through onAppLovinEventReceived, as the SDK sends them.
using UnityEngine;

public static class AppLovin
{
    /// <summary>The reward for a rewarded ad, as the network's dashboard would hold it.</summary>
    public static int rewardAmount = 10;
    public static string rewardCurrency = "coins";

    static string sdkKey, startedKey, listener;
    static readonly Ad interstitial = new Ad("AppLovin interstitial"), rewarded = new Ad("AppLovin rewarded");

    public static void SetSdkKey(string key) => sdkKey = key;
    public static void InitializeSdk() => startedKey = sdkKey;
    public static void SetUnityAdListener(string gameObjectName) => listener = gameObjectName;

    public static void PreloadInterstitial() => interstitial.Load(startedKey);
    public static bool HasPreloadedInterstitial() => interstitial.ready;
    public static void ShowInterstitial() => interstitial.Show(true);

    public static void LoadRewardedInterstitial()
    {
        rewarded.Load(startedKey);
        Send(rewarded.ready ? "LOADEDREWARDED" : "LOADREWARDEDFAILED");
    }

    public static bool IsIncentInterstitialReady() => rewarded.ready;

    public static void ShowRewardedInterstitial()
    {
        if (!rewarded.ready) return;
        rewarded.Show(true);
        Send($"REWARDAPPROVEDINFO|{rewardAmount}|{rewardCurrency}");
        Send("HIDDENREWARDED");
    }

    static void Send(string ev)
    {
        if (listener != null) GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", ev);
    }
}
