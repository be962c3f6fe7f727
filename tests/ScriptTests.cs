using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the scripts do, played as the start plays them: the menu scene it builds, its frames and
/// the player's input lines; each test reads what the player would see or hear.
/// </summary>
public class ScriptTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a fresh writer, and the
    /// constructor sends all Console output from the stubs and the scripts into it.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public ScriptTests() => Console.SetOut(output);

    /// <summary>Starts the menu scene with the named inspector ids left empty.</summary>
    string[] Start(params string[] emptyIds)
    {
        Program.BuildMenuScene();
        // The ids are emptied after the scene is built but before its first frame runs Awake and
        // Start, so the scripts read the empty value from the start. An empty id makes Ad.Load
        // fail, which leaves that network not ready.
        foreach (var id in emptyIds) Program.Set(UnityEngine.Object.FindObjectOfType<AdInitialization>(), id, "");
        // Play runs the first frame and then reads no lines from TextReader.Null, so the result
        // holds only that frame's lines.
        return Printed(() => Program.Play(TextReader.Null));
    }

    /// <summary>
    /// A key or click line runs one 0.1-second frame after it acts, and a wait line runs
    /// ceil(seconds / 0.1) frames that share the wait evenly.
    /// </summary>
    string[] Run(params string[] lines) => Printed(() => Array.ForEach(lines, Program.Do));

    string[] Printed(Action play)
    {
        output.GetStringBuilder().Clear();
        play();
        // Without RemoveEmptyEntries, the newline after the last line would leave an empty entry
        // at the end.
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    const string Interstitial = "AdMob interstitial [sample-InterstitialId]: ";

    [Fact]
    public void MenuStartShowsTheLoadingScreenForFiveSeconds()
    {
        // The first five lines are the networks' start-up loads, which
        // AdStartUpCopiesTheIdsAndStartsEveryNetwork checks, so Skip(5) leaves what the menu
        // itself does.
        var started = Start();
        Assert.True(GameObject.Find("LoadingScreen").activeSelf);
        Assert.Equal(new[] {
            Interstitial + "shown",
            Interstitial + "loaded",
            "AdMob native 280x250 at TopRight [sample-NativeLarge2]: loaded",
            "AdMob native 280x250 at TopLeft [sample-NativeLarge1]: loaded" }, started.Skip(5));
        // The first 0.1-second frame plus 4.8 seconds comes to about 4.9 seconds of game time, so
        // nothing has changed yet. The next 0.3 seconds passes five seconds.
        Assert.Empty(Run("wait 4.8"));
        Assert.Equal(new[] {
            "hidden: LoadingScreen",
            "shown: MainPanel",
            "AdMob native 280x250 at TopLeft [sample-NativeLarge1]: destroyed",
            "AdMob native 280x250 at TopRight [sample-NativeLarge2]: destroyed",
            "AdMob native 280x250 at BottomRight [sample-NativeLarge2]: loaded" }, Run("wait 0.3"));
    }

    [Fact]
    public void PlayAndBackSwapTheMainPanelAndLevelSelect()
    {
        Start();
        // Six seconds gets past the loading screen, so the main panel is up before the buttons are
        // clicked.
        Run("wait 6");
        Assert.Equal(new[] {
            "sound played: Menu", "hidden: MainPanel", "shown: LevelSelect", Interstitial + "shown", Interstitial + "loaded",
            "AdMob native 280x250 at BottomRight [sample-NativeLarge2]: destroyed" }, Run("MainMenu Menu play"));
        Assert.Equal(new[] {
            "sound played: Menu", "shown: MainPanel", "hidden: LevelSelect", Interstitial + "shown", Interstitial + "loaded" },
            Run("MainMenu Menu Back"));
    }

    [Theory]
    [InlineData("level1", "level1")]
    [InlineData("level2", "level2")]
    [InlineData("level3", "level3")]
    [InlineData("level4", "level4")]
    [InlineData("level5", "level5")]
    [InlineData("level6", "level6")]
    [InlineData("level7", "level7")]
    [InlineData("level8", "level8")]
    [InlineData("level9", "level9")]
    [InlineData("level10", "level10")]
    public void LevelButtonLoadsItsSceneBehindTheLoadingScreen(string tag, string scene)
    {
        Start();
        Run("wait 6", "MainMenu Menu play");
        // Do trims only the start of the line and splits into at most three words, so the argument
        // reaches Menu as " LEVEL1 ", with spaces around it and in upper case. The assertion still
        // expects the lower-case scene. "scene loaded" comes last because Engine.Frame swaps the
        // scene at the end of the frame.
        Assert.Equal(new[] {
            "sound played: Menu", "hidden: LevelSelect", "shown: LoadingScreen",
            "AdMob native 280x250 at TopRight [sample-NativeLarge2]: loaded",
            "AdMob native 280x250 at TopLeft [sample-NativeLarge1]: loaded",
            Interstitial + "shown", Interstitial + "loaded", "scene loaded: " + scene }, Run($"MainMenu Menu  {tag.ToUpper()} "));
    }

    [Fact]
    public void SoundButtonsMuteAndUnmute()
    {
        Start();
        // The soundon click hides SoundOnButton and sets the volume to 0. AudioListener.volume is
        // static and Restart leaves it alone, so the soundoff click that follows also puts it back
        // to 1 for later tests.
        Assert.Equal(new[] { "sound played: Menu", "hidden: SoundOnButton", "shown: SoundOffButton" }, Run("MainMenu Menu soundon"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(new[] { "sound played: Menu", "shown: SoundOnButton", "hidden: SoundOffButton" }, Run("MainMenu Menu soundoff"));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void QuitPromptStoreAndUnknownButtons()
    {
        Start();
        // The held key lasts only the frame that Do runs after Hold, because Engine.Frame clears
        // it at the end.
        Assert.Equal(new[] { "shown: QuitPrompt" }, Run("key Escape"));
        Assert.Equal(new[] { "sound played: Menu", "hidden: QuitPrompt" }, Run("MainMenu Menu no"));
        Assert.Equal(new[] { "sound played: Menu", "quit" }, Run("MainMenu Menu yes"));
        Assert.Equal(new[] { "sound played: Menu", "URL opened: https://play.google.com/store/apps/developer?id=Example%20Games&hl=en" },
            Run("MainMenu Menu more"));
        Assert.Equal(new[] { "sound played: Menu" }, Run("MainMenu Menu credits"));
    }

    [Fact]
    public void ClearedLevelHidesItsLock()
    {
        Start();
        // The key is set after the first frame, and one frame later only Level9Lock is hidden.
        // Restart leaves PlayerPrefs alone, so the value is set back to "" for later tests,
        // because the stub has no way to delete a key.
        PlayerPrefs.SetString("level9cleared", "true");
        Assert.Equal(new[] { "hidden: Level9Lock" }, Run("wait 0.1"));
        PlayerPrefs.SetString("level9cleared", "");
    }

    [Fact]
    public void AdStartUpCopiesTheIdsAndStartsEveryNetwork()
    {
        // With timeScale at 0, Engine.Frame adds no game time. The assertion after Start expects
        // the scripts to have set it back to 1 during the first frame, which also leaves 1 in
        // place for later tests.
        Time.timeScale = 0;
        Assert.Equal(new[] {
            "Heyzap interstitial [sample-HeyzapId]: loaded",
            "Unity Ads video [sample-UnityId]: loaded",
            Interstitial + "loaded",
            "AppLovin interstitial [sample-AppLovinSdkKey]: loaded",
            "AppLovin rewarded [sample-AppLovinSdkKey]: loaded" }, Start().Take(5));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("sample-BannerId sample-NativeSmallId sample-NativeLarge1 sample-NativeLarge2 sample-InterstitialId",
            string.Join(" ", AdInitialization.bannerId, AdInitialization.smallnativeId, AdInitialization.largenativeId1,
                AdInitialization.largenativeId2, AdInitialization.interstitialID));
    }

    [Fact]
    public void OneManagerIsKeptAcrossSceneLoads()
    {
        // The scene is built without Start, so a second manager can be added before the first
        // frame. Then both Awake in that same frame.
        Program.BuildMenuScene();
        var manager = AdsManagerLhr.Instace;
        Assert.Equal("AdsManager", manager.gameObject.name);
        var duplicate = new GameObject("SecondManager").AddComponent<AdsManagerLhr>();
        Program.Play(TextReader.Null);
        // The == here is the stub's, so the destroyed duplicate compares equal to null.
        Assert.True(duplicate == null);
        // The level load ends the frame by destroying every root object not marked by
        // DontDestroyOnLoad. The menu goes and the first manager stays.
        Run("MainMenu Menu level1");
        Assert.Null(GameObject.Find("Menu"));
        Assert.Same(manager, AdsManagerLhr.Instace);
        Assert.Equal(new[] { "AdMob banner 320x50 at Bottom [sample-BannerId]: loaded", "AdMob banner 320x50 at Bottom [sample-BannerId]: shown" },
            Run("AdsManagerLhr ShowBannerAtBottom"));
    }

    [Theory]
    [InlineData("ShowUnityHeyzapAppLovinAdmob", "", "Unity Ads video")]
    [InlineData("ShowUnityHeyzapAppLovinAdmob", "UnityId", "Heyzap interstitial")]
    [InlineData("ShowUnityHeyzapAppLovinAdmob", "UnityId HeyzapId", "AppLovin rewarded")]
    [InlineData("ShowUnityHeyzapAppLovinAdmob", "UnityId HeyzapId AppLovinSdkKey", "AdMob interstitial")]
    [InlineData("ShowHeyzapAdmobUnityApplovin", "", "Heyzap interstitial")]
    [InlineData("ShowHeyzapAdmobUnityApplovin", "HeyzapId", "AdMob interstitial")]
    [InlineData("ShowHeyzapAdmobUnityApplovin", "HeyzapId InterstitialId", "Unity Ads video")]
    [InlineData("ShowHeyzapAdmobUnityApplovin", "HeyzapId InterstitialId UnityId", "AppLovin rewarded")]
    [InlineData("ShowUnityAdmobAppLovin", "", "Unity Ads video")]
    [InlineData("ShowUnityAdmobAppLovin", "UnityId", "AdMob interstitial")]
    [InlineData("ShowUnityAdmobAppLovin", "UnityId InterstitialId", "AppLovin rewarded")]
    public void WaterfallShowsTheFirstReadyNetwork(string waterfall, string emptyIds, string shown)
    {
        // An empty emptyIds string gives no ids, so every network loads. Otherwise each listed id
        // fails to load. For example, with "UnityId HeyzapId" under ShowUnityHeyzapAppLovinAdmob,
        // the Unity video and Heyzap are not ready, so AppLovin rewarded is the single ad shown.
        Start(emptyIds.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        var shows = Run("AdsManagerLhr " + waterfall).Where(line => line.EndsWith(": shown"));
        Assert.StartsWith(shown + " ", Assert.Single(shows));
    }

    [Fact]
    public void InterstitialIsShownOnlyWhenLoaded()
    {
        Start("InterstitialId");
        Assert.Empty(Run("AdsManagerLhr ShowInterstitial"));
        // The load given a unit id makes the show possible. The show spends the ad, and the load
        // after it uses the emptied inspector id, which prints as [] and fails.
        Assert.Equal(new[] { "AdMob interstitial [other-unit]: loaded", "AdMob interstitial [other-unit]: shown", "AdMob interstitial []: failed to load" },
            Run("AdsManagerLhr LoadInterstitial other-unit", "AdsManagerLhr ShowInterstitial"));
    }

    [Fact]
    public void BannerIsShownAtTheTopInPlaceOfTheLastOne()
    {
        Start();
        Assert.Equal(new[] { "AdMob banner 320x50 at Top [sample-BannerId]: loaded", "AdMob banner 320x50 at Top [sample-BannerId]: shown" },
            Run("AdsManagerLhr ShowBannerAtTop"));
        // The top banner is destroyed before the bottom one loads, so at most one banner is up at
        // a time.
        Assert.Equal(new[] { "AdMob banner 320x50 at Top [sample-BannerId]: destroyed", "AdMob banner 320x50 at Bottom [sample-BannerId]: loaded",
            "AdMob banner 320x50 at Bottom [sample-BannerId]: shown" }, Run("AdsManagerLhr ShowBannerAtBottom"));
    }

    [Theory]
    [InlineData("NativeSmallTopCentre", "AdMob native 280x80 at Top [sample-NativeSmallId]")]
    [InlineData("NativeSmallTopLeft", "AdMob native 280x80 at TopLeft [sample-NativeSmallId]")]
    [InlineData("NativeSmallTopRight", "AdMob native 280x80 at TopRight [sample-NativeSmallId]")]
    [InlineData("NativeLargeTopLeft", "AdMob native 280x250 at TopLeft [sample-NativeLarge1]")]
    [InlineData("NativeLargeTopRight", "AdMob native 280x250 at TopRight [sample-NativeLarge2]")]
    [InlineData("NativeLargeBottomLeft", "AdMob native 280x250 at BottomLeft [sample-NativeLarge1]")]
    [InlineData("NativeLargeBottomRight", "AdMob native 280x250 at BottomRight [sample-NativeLarge2]")]
    public void NativeSlotHoldsOneViewUntilDestroyed(string slot, string view)
    {
        Start();
        // Destroying the slot first clears any view the menu left there, so the expected lines
        // start from an empty slot.
        Run("wait 6", "AdsManagerLhr Destroy" + slot);
        // Only one "loaded" line appears for the two Shows, and a second one appears only after
        // Destroy.
        Assert.Equal(new[] { view + ": loaded", view + ": destroyed", view + ": loaded" },
            Run("AdsManagerLhr Show" + slot, "AdsManagerLhr Show" + slot, "AdsManagerLhr Destroy" + slot, "AdsManagerLhr Show" + slot));
    }

    [Fact]
    public void AppLovinShowsAndLoadsTheNextAd()
    {
        Start();
        const string rewarded = "AppLovin rewarded [sample-AppLovinSdkKey]: ";
        // Each AppLovin show spends its ad. The second rewarded show can succeed only because a
        // load follows each show.
        Assert.Equal(new[] {
            "AppLovin interstitial [sample-AppLovinSdkKey]: shown", "AppLovin interstitial [sample-AppLovinSdkKey]: loaded",
            rewarded + "shown", rewarded + "loaded", rewarded + "shown", rewarded + "loaded" },
            Run("AdsManagerLhr ShowAppLovin", "AdsManagerLhr ShowRewardAppLovin", "AdsManagerLhr ShowRewardAppLovin"));
    }

    [Fact]
    public void HeyzapAndUnityAdsShowOnceStarted()
    {
        Start("HeyzapId", "UnityId");
        // With both ids emptied, neither network is ready, so the shows print nothing until a load
        // with another id makes them ready.
        Assert.Empty(Run("AdsManagerLhr ShowHeyzap", "AdsManagerLhr ShowUnityAd"));
        Assert.Equal(new[] {
            "Heyzap interstitial [other-publisher]: loaded", "Heyzap interstitial [other-publisher]: shown",
            "Unity Ads video [other-game]: loaded", "Unity Ads video [other-game]: shown" },
            Run("AdsManagerLhr LoadHeyzap other-publisher", "AdsManagerLhr ShowHeyzap", "AdsManagerLhr LoadUnityAd other-game", "AdsManagerLhr ShowUnityAd"));
    }

    [Fact]
    public void AdTestScreenStartsEveryNetworkAndShowsEachAd()
    {
        Engine.Restart();
        new GameObject("AdTestScreen").AddComponent<AdTest>();
        // Only the AdTest component is in the scene, and its first frame is expected to load seven
        // ads with ids that the script holds itself.
        Assert.Equal(7, Printed(() => Engine.Frame(Program.Step)).Count(line => line.EndsWith(": loaded")));
        var shows = Run("AdTest ShowBanner", "AdTest ShowInterstitial", "AdTest ShowNativeAd", "AdTest ShowHeyzap", "AdTest ShowUnity",
            "AdTest ShowApplovin", "AdTest ShowRewardAppLovin", "AdTest ShowRewardAppLovin");
        Assert.Equal(new[] {
            "AdMob banner 320x50 at Top [YOUR_ADMOB_BANNER_AD_UNIT_ID]: shown",
            "AdMob interstitial [YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID]: shown",
            "AdMob native 280x250 at Top [YOUR_ADMOB_NATIVE_AD_UNIT_ID]: shown",
            "Heyzap interstitial [YOUR_HEYZAP_PUBLISHER_ID]: shown",
            "Unity Ads video [YOUR_UNITY_ADS_GAME_ID]: shown",
            "AppLovin interstitial [YOUR_APPLOVIN_SDK_KEY]: shown",
            "AppLovin rewarded [YOUR_APPLOVIN_SDK_KEY]: shown",
            "AppLovin rewarded [YOUR_APPLOVIN_SDK_KEY]: shown" }, shows.Where(line => line.EndsWith(": shown")));
    }

    /// <summary>A gun with the component that reacts to its reload; the flag is raised and two frames run.</summary>
    string[] Reload<T>(Action<T> setUp) where T : MonoBehaviour, new()
    {
        // The gun gets its Animation and AudioSource before T is added, since the animation and
        // audio shortcuts look them up on the same object.
        Engine.Restart();
        var gun = new GameObject("Gun");
        gun.AddComponent<Animation>();
        gun.AddComponent<AudioSource>();
        setUp(gun.AddComponent<T>());
        MSPFps.reloadanim = true;
        // Two frames are run, so a component that reacted more than once would print a second
        // line, and the flag has to be down by the end.
        var printed = Printed(() => { Engine.Frame(Program.Step); Engine.Frame(Program.Step); });
        Assert.False(MSPFps.reloadanim);
        return printed;
    }

    [Fact]
    public void ReloadPlaysTheAnimationOnce() =>
        Assert.Equal(new[] { "animation played: Reload" }, Reload<anims>(_ => { }));

    [Fact]
    public void ReloadPlaysTheClickOnce() =>
        Assert.Equal(new[] { "clip played: clik at volume 0.1" }, Reload<soundss>(gun => gun.clik = new AudioClip { name = "clik" }));

    /// <summary>
    /// Both components on one gun print once each, so the first one to react does not stop the
    /// other within these two frames.
    /// </summary>
    [Fact]
    public void ReloadPlaysBothTheAnimationAndTheClick() =>
        Assert.Equal(new[] { "animation played: Reload", "clip played: clik at volume 0.1" },
            Reload<anims>(gun => gun.gameObject.AddComponent<soundss>().clik = new AudioClip { name = "clik" }));
}
