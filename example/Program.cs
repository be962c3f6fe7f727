// The start: plays Unity's part for the game's first scene, the main menu. It builds the scene in code
// as the editor would have saved it, runs its first frame, then reads the player's input from standard
// input to its end, a line each:
//   wait SECONDS                  runs that much game time
//   key Escape                    holds the key down for one frame
//   Component Method [argument]   a UI button's click: that method of the scene's component of that
//                                 type, with the string argument if one is given; then one frame
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public const float Step = 0.1f;

    public static void Main()
    {
        BuildMenuScene();
        Play(Console.In);
    }

    public static void BuildMenuScene()
    {
        Engine.Restart();
        new GameObject("AdsManager").AddComponent<AdsManagerLhr>();
        var ids = new GameObject("AdInitialization").AddComponent<AdInitialization>();
        foreach (var field in new[] { "HeyzapId", "UnityId", "InterstitialId", "BannerId", "NativeSmallId", "NativeLarge1", "NativeLarge2", "AppLovinSdkKey" })
            Set(ids, field, "sample-" + field);

        var menuObject = new GameObject("Menu");
        var menu = menuObject.AddComponent<MainMenu>();
        menuObject.AddComponent<AudioSource>();
        var children = new[] { "LoadingScreen", "MainPanel", "LevelSelect", "QuitPrompt" }.Select(name => Child(name, menuObject)).ToArray();
        foreach (var child in children.Skip(1)) child.SetActive(false);
        menu.soundOn = Child("SoundOnButton", children[1]);
        menu.soundOff = Child("SoundOffButton", children[1]);
        menu.soundOff.SetActive(false);
        menu.levelImages = Enumerable.Range(1, 9).Select(n => Child($"Level{n}Lock", children[2])).ToArray();
    }

    /// <summary>Fills a [SerializeField] field as the inspector does.</summary>
    public static void Set(Component component, string field, string value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    public static void Play(TextReader input)
    {
        Engine.Frame(Step);
        string line;
        while ((line = input.ReadLine()) != null) Do(line);
    }

    public static void Do(string line)
    {
        var words = line.TrimStart().Split(' ', 3);
        if (words[0] == "wait")
        {
            float seconds = float.Parse(words[1]);
            int frames = (int)Math.Ceiling(seconds / Step);
            for (int i = 0; i < frames; i++) Engine.Frame(seconds / frames);
            return;
        }
        if (words[0] == "key") Engine.Hold(Enum.Parse<KeyCode>(words[1]));
        else if (words.Length > 1) Click(words[0], words[1], words.Length > 2 ? words[2] : null);
        else Console.WriteLine($"not understood: {line}");
        Engine.Frame(Step);
    }

    static void Click(string typeName, string method, string argument)
    {
        var type = typeof(MainMenu).Assembly.GetType(typeName);
        var target = type == null ? null : (Component)UnityEngine.Object.FindObjectOfType(type);
        if (target == null) Console.WriteLine($"no {typeName} in the scene");
        else target.gameObject.SendMessage(method, argument);
    }
}
