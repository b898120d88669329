// Stand-in for the Unity engine (not Unity itself): time, input, logging, resources, level loading,
// and Host, the frame loop that a host program drives in Unity's place.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Always equals Time.time here, the sum of the deltas the host passed in. In Unity it is
        /// real time since startup, which keeps running when game time is paused or scaled.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
    }

    public static class Input
    {
        /// <summary>
        /// True for the one frame after a key press.
        /// </summary>
        public static bool anyKeyDown { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName) { return Array.IndexOf(Host.layerNames, layerName); }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            return Host.assets.TryGetValue(path, out asset) ? asset as T : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> found = new List<T>();
            foreach (KeyValuePair<string, Object> asset in Host.assets)
            {
                // Any key that starts with path matches, so "Audio/p" would also pick up
                // "Audio/punch". Unity's LoadAll takes a folder or file path instead.
                if (asset.Key.StartsWith(path) && asset.Value is T) found.Add((T)asset.Value);
            }
            return found.ToArray();
        }
    }

    public static class Application
    {
        /// <summary>
        /// Loads the level at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name) { Host.levelToLoad = name; }
    }

    /// <summary>
    /// The host's part of the engine: scenes built in code, assets, layer names, and the frame loop
    /// that sends the scripts their messages in Unity's order.
    /// </summary>
    public static class Host
    {
        public const float FIXED_DELTA_TIME = 0.02f;

        public static readonly string[] layerNames = new string[32];
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
        internal static string levelToLoad;
        internal static bool loading;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static bool keyPressed;
        static float fixedTime;

        static Host()
        {
            layerNames[0] = "Default";
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>
        /// A game object registered here is a prefab: it leaves the scene and gets no messages.
        /// </summary>
        public static void RegisterAsset(string path, Object asset)
        {
            assets[path] = asset;
            GameObject prefab = asset as GameObject;
            if (prefab != null) MakeAsset(prefab);
        }

        static void MakeAsset(GameObject g)
        {
            g.asset = true;
            objects.Remove(g);
            foreach (Transform child in g.transform.children) MakeAsset(child.gameObject);
        }

        public static void PressKey() { keyPressed = true; }

        /// <summary>
        /// Destroys every object that DontDestroyOnLoad does not keep, builds the scene, then wakes it.
        /// </summary>
        public static void LoadScene(string name)
        {
            levelToLoad = null;
            foreach (GameObject g in objects.ToArray())
            {
                if (g.transform.parent == null && !g.keep) DestroyNow(g);
            }
            loading = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject g in objects.ToArray())
            {
                if (g.activeInHierarchy) g.components.ForEach(Wake);
            }
        }

        public static void Frame(float deltaTime)
        {
            Time.time += deltaTime;
            Time.deltaTime = deltaTime;
            Input.anyKeyDown = keyPressed;
            keyPressed = false;

            foreach (Component c in LiveComponents())
            {
                if (!c.started)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            }
            Time.deltaTime = FIXED_DELTA_TIME;
            // Catch-up has no cap: a 1 s frame runs FixedUpdate about 50 times, whereas Unity
            // limits a frame's catch-up by Time.maximumDeltaTime.
            for (fixedTime += deltaTime; fixedTime >= FIXED_DELTA_TIME; fixedTime -= FIXED_DELTA_TIME)
            {
                SendAll("FixedUpdate");
            }
            Time.deltaTime = deltaTime;
            SendAll("Update");
            foreach (KeyValuePair<float, Action> invoke in invokes.ToArray())
            {
                if (invoke.Key <= Time.time)
                {
                    invokes.Remove(invoke);
                    invoke.Value();
                }
            }
            SendAll("LateUpdate");
            // OnGUI is sent once per frame here; Unity calls it once per GUI event, often several
            // times a frame.
            SendAll("OnGUI");

            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            if (levelToLoad != null) LoadScene(levelToLoad);
        }

        static void SendAll(string message)
        {
            foreach (Component c in LiveComponents())
            {
                if (c.started) Send(c, message);
            }
        }

        internal static List<Component> LiveComponents()
        {
            List<Component> live = new List<Component>();
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    Behaviour b = c as Behaviour;
                    if (!c.destroyed && (b == null || b.enabled)) live.Add(c);
                }
            }
            return live;
        }

        internal static void Wake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            Send(c, "Awake");
        }

        /// <summary>
        /// Messages are found by name, private ones and those of base classes too.
        /// </summary>
        internal static void Send(Component c, string message)
        {
            if (!(c is MonoBehaviour)) return;
            Dictionary<string, MethodInfo> methods;
            if (!messages.TryGetValue(c.GetType(), out methods)) messages[c.GetType()] = methods = new Dictionary<string, MethodInfo>();
            MethodInfo method;
            if (!methods.TryGetValue(message, out method))
            {
                for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[message] = method;
            }
            // Only parameterless methods are found, and the return value is dropped, so an
            // IEnumerator Start runs none of its body here, where Unity would run it as a
            // coroutine.
            if (method != null) method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            GameObject g = o as GameObject;
            if ((object)g != null)
            {
                foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in g.components) c.destroyed = true;
                g.transform.SetParent(null);
                objects.Remove(g);
            }
            else
            {
                Component c = (Component)o;
                c.gameObject.components.Remove(c);
            }
        }
    }
}
