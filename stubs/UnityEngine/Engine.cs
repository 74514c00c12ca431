// A stand-in for the Unity engine, not the engine: the host's side (load a scene, run a frame),
// messages, input, time, files and logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static bool quit;
        public static IReadOnlyList<GameObject> Roots => roots;

        // The objects of the last scene are dropped, so each load is a new game.
        public static void LoadScene(Action build)
        {
            foreach (var go in roots) Kill(go);
            roots.Clear();
            pendingDestroy.Clear();
            Input.Reset();
            quit = false;
            build();
        }

        // Takes an object out of the scene, to serve as a prefab.
        public static GameObject Prefab(GameObject go)
        {
            go.transform.Detach();
            return go;
        }

        public static void Frame(float step)
        {
            Time.deltaTime = Time.fixedDeltaTime = step;
            var behaviours = Behaviours();
            foreach (var b in behaviours)
                if (!b.started) { b.started = true; Send(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, with the frame's own step; Unity runs
            // it on a separate fixed clock, zero or more times a frame.
            foreach (var name in new[] { "FixedUpdate", "Update", "LateUpdate" })
                foreach (var b in behaviours) Send(b, name);
            // The scripts destroy only GameObjects.
            foreach (var obj in pendingDestroy.ToArray())
                if (obj is GameObject gameObject) { gameObject.transform.Detach(); Kill(gameObject); }
            pendingDestroy.Clear();
            Input.EndFrame();
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            for (int i = 0; i < go.transform.childCount; i++) Kill(go.transform.GetChild(i).gameObject);
        }

        public static List<GameObject> AllObjects()
        {
            var all = new List<GameObject>();
            void Add(GameObject go)
            {
                all.Add(go);
                for (int i = 0; i < go.transform.childCount; i++) Add(go.transform.GetChild(i).gameObject);
            }
            foreach (var go in roots.ToArray()) Add(go);
            return all;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in AllObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is MonoBehaviour b && b.enabled) list.Add(b);
            return list;
        }

        // Calls a message by name, private or on a base class too; an exception is logged and play goes on.
        internal static void Send(Component c, string name)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy || c is Behaviour b && !b.enabled) return;
            var key = (c.GetType(), name);
            if (!messages.TryGetValue(key, out var m))
            {
                for (var t = c.GetType(); m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    public enum KeyCode { Escape, B, X, Z, Space }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        // The host's side: a key or button goes down or up, an axis is held at a value.
        public static void SetButton(string name, bool pressed)
        {
            if (pressed) { held.Add(name); down.Add(name); }
            else if (held.Remove(name)) up.Add(name);
        }
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); axes.Clear(); EndFrame(); mousePosition = Vector3.zero; }

        /// <summary>
        /// Returns the set value at once, where Unity's GetAxis smooths toward it; an unknown name
        /// gives 0 here but throws in Unity.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static bool GetButton(string name) => held.Contains(name) || GetAxis(name) != 0;
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetButtonUp(string name) => up.Contains(name);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
    }

    public static class Time
    {
        public static float deltaTime;
        public static float fixedDeltaTime;
    }

    public static class Application
    {
        /// <summary>
        /// Resolves next to the running program, where Unity gives the project's or player's data
        /// folder.
        /// </summary>
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Assets");
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
        public static void Quit() => Engine.quit = true;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        // A Sprite named after the file where Assets/Resources/<path>.png exists, else null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Only Sprites from .png files load here, where Unity's Resources.Load returns any
            // asset type stored under Resources.
            if (systemTypeInstance != typeof(Sprite) || !File.Exists(Path.Combine(Application.dataPath, "Resources", path + ".png"))) return null;
            if (!sprites.TryGetValue(path, out var sprite))
                sprites[path] = sprite = new Sprite { name = Path.GetFileName(path) };
            return sprite;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Prints only the type and message, where Unity also logs the stack trace.
        /// </summary>
        public static void LogException(Exception exception) => Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        // The maximum is left out.
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
