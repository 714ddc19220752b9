// Stand-in for the game engine's player loop, time, input and application; the engine itself is not here.
// Host is its host side, which Player/ and the tests drive: scenes, frames and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> fresh = new List<Component>();
        internal static readonly HashSet<object> pressed = new HashSet<object>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame, pending = -1;
        internal static float loadTime;

        /// <summary>Set by Application.Quit; the host stops.</summary>
        public static bool quit;

        /// <summary>An empty world at time 0, with no scenes.</summary>
        public static void Reset()
        {
            Load(-1);
            scenes.Clear();
            pressed.Clear();
            frame = 0;
            loadTime = 0;
            pending = -1;
            quit = false;
            Physics.gravity = new Vector3(0, -9.81f, 0);
        }

        /// <summary>Registers the next scene of the build order.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        internal static int IndexOf(string name) => scenes.FindIndex(s => s.name == name);

        /// <summary>Destroys every object and builds the scene.</summary>
        public static void Load(int index)
        {
            foreach (GameObject o in objects.ToArray()) Object.Destroy(o);
            fresh.Clear();
            Physics.contacts.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = index < 0 ? null : scenes[index].name;
            loadTime = Time.time;
            if (index >= 0) scenes[index].build();
        }

        /// <summary>A GameObject kept out of the scene, to be instantiated.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            Object.Destroy(prefab);
            return prefab;
        }

        /// <summary>Presses a button for the next frame.</summary>
        public static void Press(string button) => pressed.Add(button);

        /// <summary>Presses a key for the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);

        /// <summary>Runs frames of 0.02 s.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                frame++;
                Component[] born = fresh.ToArray();
                fresh.Clear();
                foreach (Component c in born) if (c.gameObject.live) Send(c, "Awake");
                foreach (Component c in born)
                {
                    if (!c.gameObject.live) continue;
                    c.started = true;
                    Send(c, "Start");
                }
                Broadcast("FixedUpdate");
                Physics.Step();
                Broadcast("Update");
                routines.RemoveAll(r => !r.owner.gameObject.live);
                foreach (var r in routines.ToArray())
                {
                    // Within half a frame of its time, as float sums of 0.02 s are not exact.
                    if (r.wake - Time.time > 0.01f) continue;
                    routines.Remove(r);
                    Resume(r.owner, r.routine);
                }
                GUI.labels.Clear();
                Broadcast("OnGUI");
                pressed.Clear();
                if (pending >= 0)
                {
                    int index = pending;
                    pending = -1;
                    Load(index);
                }
            }
        }

        /// <summary>The components of type T on the scene's objects.</summary>
        public static T[] All<T>() => objects.SelectMany(o => o.components.OfType<T>()).ToArray();

        static void Broadcast(string message)
        {
            foreach (GameObject o in objects.ToArray()) Send(o, message);
        }

        /// <summary>Calls the message method, public or private, on every started component of the object.</summary>
        internal static void Send(GameObject o, string message, params object[] args)
        {
            foreach (Component c in o.components.ToArray()) if (c.started && o.live) Send(c, message, args);
        }

        static object Send(Component c, string message, params object[] args)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(c, args);
        }

        internal static void StartCoroutine(MonoBehaviour owner, string methodName) => Resume(owner, (IEnumerator)Send(owner, methodName));

        static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time => Host.frame * 0.02f;
        public static float timeSinceLevelLoad => time - Host.loadTime;
    }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName) => Host.pressed.Contains(buttonName);

        public static bool GetKeyDown(KeyCode key) => Host.pressed.Contains(key);

        public static bool GetKey(KeyCode key) => Host.pressed.Contains(key);
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>The working directory's Assets folder, as in the editor.</summary>
        public static string dataPath => Path.Combine(Directory.GetCurrentDirectory(), "Assets");

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) => Host.pending = index;

        public static void LoadLevel(string name) => Host.pending = Host.IndexOf(name);

        public static void Quit() => Host.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
