// Stand-in for the Unity engine (UnityEngine): only the members that the scripts in src/ and the start
// in example/ call, written for this project. Engine.cs runs the frames; what a player would see or hear
// is printed, a line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) =>
            Engine.objects.Where(o => o.Live).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);

        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>
        /// The object is marked destroyed and compares equal to null at once in this stub. Unity
        /// instead destroys it after the current frame's updates.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject) Engine.Remove(gameObject);
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        internal bool Live => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.Live);

        public void SetActive(bool value)
        {
            // Before the scene's first frame nothing is on screen yet, so only later changes are seen.
            if (value != activeSelf && Engine.frames > 0) Console.WriteLine($"{(value ? "shown" : "hidden")}: {name}");
            activeSelf = value;
        }

        /// <summary>
        /// Awake waits for the next Engine.Frame in this stub. Unity calls it inside AddComponent
        /// when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// The Transform is not in the component list, so GetComponent&lt;Transform&gt;() gives
        /// null in this stub, while Unity returns the object's transform.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.Live && o.name == name);

        /// <summary>Calls the method of that name on each component of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (var component in components.ToArray()) received |= Engine.Send(component, methodName, value);
            if (!received) Console.WriteLine($"error: SendMessage {methodName} has no receiver on {name}");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine($"sound played: {gameObject.name}");

        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            Console.WriteLine($"clip played: {clip?.name} at volume {volumeScale}");
    }

    public class Animation : Component
    {
        public void Play(string animation) => Console.WriteLine($"animation played: {animation}");
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// These values are held only in memory for the process in this stub, while Unity saves
        /// them on the device, where they outlast a restart.
        /// </summary>
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key) => values.TryGetValue(key, out var value) ? value : "";
        public static void SetString(string key, string value) => values[key] = value;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held == key;
    }

    public static class Application
    {
        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.level = name;

        public static void Quit() => Console.WriteLine("quit");

        public static void OpenURL(string url) => Console.WriteLine($"URL opened: {url}");
    }
}
