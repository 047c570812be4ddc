// Stand-in for the game engine (UnityEngine), not the engine itself: the frame loop that the host
// steps, time, input, screen, settings store and the engine's small static services.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // Host side: the scene's objects, one frame step, and a clean start for a new scene.
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly 1/60 s, unlike Unity, where deltaTime follows how
        /// long each frame really took.
        /// </summary>
        const float FrameTime = 1f / 60;
        // Everything the stand-ins print goes here.
        public static TextWriter Output = Console.Out;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static int frame, loadingAssets;
        static GameObject mouseOver;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Objects => objects;

        public static void Reset()
        {
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            mouseOver = null;
            Time.timeScale = 1;
            Time.scaled = Time.real = 0;
            RenderSettings.skybox = null;
            Application.quitRequested = false;
        }

        public static void Step()
        {
            frame++;
            Time.Advance(FrameTime);
            Input.Latch();
            foreach (var b in Behaviours())
                if (b.Live && !b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            MouseOver();
            foreach (var b in Behaviours()) if (b.Live && b.started) b.Send("Update");
            foreach (var c in coroutines.ToArray()) if (c.Ready) c.Advance();
            foreach (var b in Behaviours()) if (b.Live && b.started) b.Send("LateUpdate");
            foreach (var o in pendingDestroy.ToArray())
            {
                if (o is GameObject go) go.Kill();
                else if (o is Component c) c.gameObject.Kill();
            }
            pendingDestroy.Clear();
        }

        static MonoBehaviour[] Behaviours() => components.OfType<MonoBehaviour>().ToArray();

        // The topmost active GUITexture under the mouse gets OnMouseOver; the one it left gets OnMouseExit.
        static void MouseOver()
        {
            // Only GUITexture elements take part and no OnMouseEnter is sent, unlike Unity, which
            // also sends mouse messages to objects with colliders and sends OnMouseEnter when the
            // mouse arrives.
            GUITexture top = null;
            foreach (var g in components.OfType<GUITexture>())
                if (g.enabled && g.gameObject.activeInHierarchy && g.HitTest(Input.mousePosition)
                    && (top == null || g.transform.position.z > top.transform.position.z)) top = g;
            var now = top?.gameObject;
            if (mouseOver != null && mouseOver != now) Send(mouseOver, "OnMouseExit");
            mouseOver = now;
            if (now != null) Send(now, "OnMouseOver");
        }

        static void Send(GameObject go, string message)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray()) if (b.Live) b.Send(message);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name = null)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner && (name == null || c.name == name)).ToArray())
            {
                c.stopped = true;
                coroutines.Remove(c);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = found;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float timeScale = 1;
        internal static double scaled, real;
        /// <summary>
        /// Real time grows only by the fixed frame step, so this counts stepped frames, unlike
        /// Unity's wall-clock realtimeSinceStartup.
        /// </summary>
        public static float realtimeSinceStartup => (float)real;

        internal static void Advance(float frameTime)
        {
            real += frameTime;
            deltaTime = frameTime * timeScale;
            scaled += deltaTime;
        }
    }

    public static class Input
    {
        // Host side: this frame's mouse, key, touches and tilt.
        public static Vector3 mousePosition;
        public static bool mouseButtonHeld, keyPressed;
        public static Touch[] touches = new Touch[0];
        public static DeviceOrientation deviceOrientation;
        static bool held, wasHeld;

        internal static void Latch()
        {
            wasHeld = held;
            held = mouseButtonHeld;
        }

        /// <summary>
        /// Only button 0 is simulated, so any other button always reads false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
        public static bool anyKeyDown => keyPressed || GetMouseButtonDown(0);
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

    public static class Screen
    {
        public static int width, height;
        public static ScreenOrientation orientation;
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }
        public static void OpenURL(string url) => Engine.Output.WriteLine("url: " + url);

        public static void Quit()
        {
            // The stub only prints and sets the flag that the host's input loop checks, whereas
            // Unity's Quit closes a built player.
            Engine.Output.WriteLine("quit");
            quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output.WriteLine("log: " + message);
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class Resources
    {
        // Host side: makes the asset for a path. Objects made while it runs are assets, never awake.
        public static Func<string, Object> Loader;

        public static Object Load(string path)
        {
            Engine.loadingAssets++;
            try { return Loader?.Invoke(path); }
            finally { Engine.loadingAssets--; }
        }
    }

    // Settings and records, written through to a file so that they survive a restart.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        // Host side: null keeps an empty store in memory only.
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t')))
                values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2], CultureInfo.InvariantCulture) : (object)float.Parse(parts[2], CultureInfo.InvariantCulture);
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Set(string key, object value)
        {
            // Every change rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or a normal quit.
            values[key] = value;
            Save();
        }

        static void Save()
        {
            if (file == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i\t" : "f\t")
                + (p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString())));
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        /// <summary>
        /// The value is a multiple of 2^-24 below 1 and never reaches 1, unlike Unity's
        /// Random.value, which can return 1.
        /// </summary>
        public static float value => generator.Next(1 << 24) / (float)(1 << 24);
        public static float Range(float min, float max) => min + value * (max - min);
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Mathf
    {
        public static float PingPong(float t, float length)
        {
            t %= length * 2;
            return length - Math.Abs(t - length);
        }
    }
}
