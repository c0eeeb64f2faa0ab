// Stands in for the Unity engine: Input, Screen, Application, PlayerPrefs, Resources, Debug, WWW, AsyncOperation,
// the inspector attributes and the SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323, Mouse1, Mouse2
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    // The pointer is mouse button 0 and mirrors one touch: touchCount is 1 while pressed and on the frame of release (Ended).
    public static class Input
    {
        internal static (Vector3 pos, bool pressed)? pending;
        internal static readonly Dictionary<KeyCode, bool> pendingKeys = new Dictionary<KeyCode, bool>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool button, buttonDown, buttonUp;
        static Vector3 mouse;
        static Touch touch;
        static int touches;

        public static Vector3 mousePosition => mouse;
        /// <summary>
        /// Only button 0 is ever reported here; Unity also reports buttons 1 and 2, which always
        /// read false in this stub.
        /// </summary>
        public static bool GetMouseButtonDown(int b) => b == 0 && buttonDown;
        public static bool GetMouseButtonUp(int b) => b == 0 && buttonUp;
        public static bool GetMouseButton(int b) => b == 0 && button;
        public static int touchCount => touches;
        public static Touch GetTouch(int index)
        {
            if (index >= touches) throw new ArgumentException("Index out of bounds.");
            return touch;
        }
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);

        internal static void Clear()
        {
            pending = null; pendingKeys.Clear(); held.Clear(); down.Clear();
            button = buttonDown = buttonUp = false; mouse = Vector3.zero; touches = 0; touch = default;
        }

        internal static void BeginFrame()
        {
            buttonDown = buttonUp = false;
            down.Clear();
            if (touches == 1 && touch.phase == TouchPhase.Ended) touches = 0;
            Vector3 old = mouse;
            if (pending.HasValue)
            {
                (Vector3 pos, bool pressed) = pending.Value;
                pending = null;
                mouse = pos;
                if (pressed && !button) { buttonDown = true; touch.phase = TouchPhase.Began; }
                else if (!pressed && button) { buttonUp = true; touch.phase = TouchPhase.Ended; }
                else if (pressed) touch.phase = pos == old ? TouchPhase.Stationary : TouchPhase.Moved;
                touches = pressed || buttonUp ? 1 : 0;
                button = pressed;
            }
            else if (button) touch.phase = TouchPhase.Stationary;
            touch.deltaPosition = (Vector2)(mouse - old);
            touch.position = mouse;
            foreach (KeyValuePair<KeyCode, bool> k in pendingKeys)
            {
                if (k.Value && held.Add(k.Key)) down.Add(k.Key);
                if (!k.Value) held.Remove(k.Key);
            }
            pendingKeys.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields for a 1080 by 1920 portrait screen, whereas Unity's
        /// Screen.width and height are read-only properties that report the real display or window.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// This is a settable field that starts as reachable by local network, whereas Unity's
        /// internetReachability is a read-only property that reflects the device's connection.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>Stand-in record: every url passed to OpenURL, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static void OpenURL(string url) => openedURLs.Add(url);
        // UNITY_PERSISTENT_DATA_PATH points the folder elsewhere.
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") is string p && p.Length > 0
                ? p : Path.Combine(Path.GetTempPath(), "unity-stand-in-data");
        // The data files that ship with the game: StreamingAssets beside its assembly.
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    // Kept in memory, written to persistentDataPath/PlayerPrefs.txt on Save(); read from it on first use.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] f = line.Split('\t');
                        if (f.Length != 3) continue;
                        string k = Uri.UnescapeDataString(f[1]), v = Uri.UnescapeDataString(f[2]);
                        values[k] = f[0] == "i" ? int.Parse(v) : f[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
                    }
                return values;
            }
        }
        internal static void Reload() { values = null; }

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save()
        {
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, object> p in Values)
            {
                string t = p.Value is int ? "i" : p.Value is float ? "f" : "s";
                string v = p.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : p.Value.ToString();
                b.Append(t).Append('\t').Append(Uri.EscapeDataString(p.Key)).Append('\t').Append(Uri.EscapeDataString(v)).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, b.ToString());
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object o) && o ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        /// <summary>
        /// The returned operation is already done, whereas Unity's UnloadUnusedAssets finishes over
        /// later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress jumps straight from 0 to 1 here, whereas Unity reports fractions while an
        /// operation runs.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }

    // No network here: a WWW finishes on a later frame with an error, unless a Texture2D was registered as a resource under its url.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly int frame;
        readonly Texture2D found;
        public string url { get; }
        public WWW(string url)
        {
            this.url = url;
            frame = Time.frameCount;
            found = Resources.Load(url) as Texture2D;
        }
        public bool isDone => Time.frameCount > frame;
        public override bool keepWaiting => !isDone;
        public string error => !isDone ? null : found != null ? null : "Cannot resolve destination host";
        public Texture2D texture => isDone && found != null ? found : new Texture2D(8, 8);
        public void Dispose() { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8; } public SpaceAttribute(float height) { this.height = height; } }
    public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene
    {
        public string name { get; internal set; }
    }
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.sceneLoads.Add((op, sceneName, mode, Time.frameCount));
            return op;
        }
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
    }
}
