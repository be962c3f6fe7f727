// Stand-in for the Unity engine's player loop, written for this project, since Unity can't run here.
// The host (example/) builds a scene with the UnityEngine stand-ins and runs it a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal float wake;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static int frames;
        internal static KeyCode? held;
        internal static string level;
        static float now;

        /// <summary>A fresh start of the game: no object is left and no frame has run.</summary>
        public static void Restart()
        {
            foreach (var gameObject in objects.ToArray()) Object.Destroy(gameObject);
            routines.Clear();
            frames = 0;
            held = null;
            level = null;
        }

        /// <summary>Holds the key down during the next frame.</summary>
        public static void Hold(KeyCode key) => held = key;

        /// <summary>
        /// Runs one frame that lasts the given seconds: Awake for each new component of an active object,
        /// Start before its first Update, Update, then the coroutines whose wait is over, in time scaled by
        /// Time.timeScale. A scene that was loaded during the frame takes the old one's place at its end.
        /// </summary>
        public static void Frame(float seconds)
        {
            frames++;
            now += seconds * Time.timeScale;
            Call("Awake", b => { bool due = !b.awoken; b.awoken = true; return due; });
            Call("Start", b => { bool due = !b.started; b.started = true; return due; });
            Call("Update", b => b.started);
            foreach (var routine in routines.ToArray())
            {
                if (routine.owner == null) routines.Remove(routine);
                else if (routine.wake <= now)
                {
                    bool running = false;
                    Guard(routine.owner.GetType().Name + " coroutine", () => running = Step(routine));
                    if (!running) routines.Remove(routine);
                }
            }
            held = null;
            if (level != null)
            {
                foreach (var gameObject in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
                    Object.Destroy(gameObject);
                Console.WriteLine($"scene loaded: {level}");
                level = null;
            }
        }

        static void Call(string message, Func<MonoBehaviour, bool> due)
        {
            var behaviours = objects.Where(o => o.Live).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours)
                if (behaviour.gameObject.Live && due(behaviour)) Send(behaviour, message);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            if (Step(routine)) routines.Add(routine);
        }

        /// <summary>Runs the coroutine to its next yield; false once it has ended.</summary>
        static bool Step(Routine routine)
        {
            if (!routine.steps.MoveNext()) return false;
            routine.wake = now + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
            return true;
        }

        internal static void Remove(GameObject gameObject)
        {
            foreach (var component in gameObject.components) component.destroyed = true;
            foreach (var child in gameObject.transform.children.ToArray()) Object.Destroy(child.gameObject);
            objects.Remove(gameObject);
        }

        /// <summary>Calls the method by name, private or public, as Unity does; false where there is none.</summary>
        internal static bool Send(Component target, string methodName, object value = null)
        {
            var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            Guard($"{target.GetType().Name}.{methodName}",
                () => method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value }));
            return true;
        }

        /// <summary>An exception in a script is reported and the game goes on, as in Unity's console.</summary>
        static void Guard(string where, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                var error = (e as TargetInvocationException)?.InnerException ?? e;
                Console.WriteLine($"error in {where}: {error.GetType().Name}: {error.Message}");
            }
        }
    }
}
