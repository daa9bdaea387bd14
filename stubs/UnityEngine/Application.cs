// Stand-in for the Unity engine (UnityEngine): Time, Application, Input, KeyCode, Cursor, PlayerPrefs, Debug, Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Time
    {
        internal static float scaled, unscaled;
        internal static bool inFixed;
        public static float deltaTime => inFixed ? fixedDeltaTime : scaled;
        public static float unscaledDeltaTime => unscaled;
        /// <summary>
        /// smoothDeltaTime is the plain scaled delta here, without Unity's smoothing, and fixedTime
        /// equals time rather than advancing in fixed steps.
        /// </summary>
        public static float smoothDeltaTime => scaled;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => timeScale > 0 ? fixedDeltaTime / timeScale : fixedDeltaTime;
        public static float timeScale { get; set; } = 1f;
        public static float time => (float)Engine.time;
        public static float fixedTime => (float)Engine.time;
        public static float unscaledTime => (float)Engine.unscaledTime;
        public static float realtimeSinceStartup => (float)Engine.unscaledTime;
        public static float timeSinceLevelLoad => (float)(Engine.time - Engine.sceneLoadTime);
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; internal set; }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11, IPhonePlayer = 8, LinuxPlayer = 13 }

    public class Application
    {
        public static bool isPlaying { get; internal set; } = true;
        /// <summary>
        /// isEditor, isMobilePlatform, platform, version and productName are fixed values here;
        /// Unity reports the real platform and the player settings.
        /// </summary>
        public static bool isEditor => false;
        public static bool isMobilePlatform => true;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string version => "1.0";
        public static string productName => "Game";
        /// <summary>
        /// persistentDataPath is the system temp folder here, not Unity's per-application data
        /// folder.
        /// </summary>
        public static string persistentDataPath => System.IO.Path.GetTempPath();

        [Obsolete("Use SceneManager.LoadScene")] public static void LoadLevel(string name) => Engine.LoadScene(name);
        [Obsolete("Use SceneManager.LoadScene")] public static void LoadLevel(int index) => Engine.LoadScene(Engine.SceneName(index));
        [Obsolete("Use SceneManager.LoadSceneAsync")] public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
        [Obsolete("Use SceneManager.LoadSceneAsync")] public static AsyncOperation LoadLevelAsync(int index) => SceneManagement.SceneManager.LoadSceneAsync(index);

        /// <summary>
        /// OpenURL and Quit only record the call; Unity opens the address or ends the player.
        /// </summary>
        public static void OpenURL(string url) => Engine.Record("url", url);
        public static void Quit() => Engine.Record("quit", "Application.Quit");
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2,
    }

    public class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> held = new HashSet<string>(), sticky = new HashSet<string>(), pending = new HashSet<string>(), tapped = new HashSet<string>(),
            down = new HashSet<string>(), up = new HashSet<string>();
        static readonly Dictionary<string, bool> pendingHeld = new Dictionary<string, bool>();

        // ---- host setters ----
        public static void SetAxis(string name, float value) => axes[name] = value;
        // Down during the next Step, up the Step after.
        public static void PressKey(KeyCode key) => pending.Add(key.ToString());
        public static void PressButton(string buttonName) => pending.Add("btn:" + buttonName);
        public static void SetKey(KeyCode key, bool isHeld) => pendingHeld[key.ToString()] = isHeld;
        public static void SetMouseButton(int button, bool isHeld) => pendingHeld["Mouse" + button] = isHeld;
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }

        internal static void BeginFrame()
        {
            down = new HashSet<string>(); up = new HashSet<string>();
            foreach (var k in tapped) if (!sticky.Contains(k) && held.Remove(k)) up.Add(k);
            tapped = pending; pending = new HashSet<string>();
            foreach (var k in tapped) { held.Add(k); down.Add(k); }
            foreach (var (k, h) in pendingHeld)
            {
                if (h) { sticky.Add(k); if (held.Add(k)) down.Add(k); }
                else { sticky.Remove(k); if (held.Remove(k)) up.Add(k); }
            }
            pendingHeld.Clear();
        }
        internal static void Reset()
        {
            axes.Clear(); held.Clear(); sticky.Clear(); pending.Clear(); tapped.Clear(); down.Clear(); up.Clear(); pendingHeld.Clear();
            mousePosition = Vector3.zero;
        }

        // ---- Unity API ----
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        /// <summary>
        /// GetAxisRaw returns only -1, 0 or 1, the sign of the set value, while Unity's raw axis
        /// can be fractional. An unknown axis gives 0 here, where Unity throws.
        /// </summary>
        public static float GetAxisRaw(string axisName) { float v = GetAxis(axisName); return v > 0 ? 1 : v < 0 ? -1 : 0; }
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
        public static bool GetKey(string name) => GetKey(Parse(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));
        /// <summary>
        /// An unknown key name maps to KeyCode.None and reads as not pressed; Unity throws for an
        /// unknown key name.
        /// </summary>
        static KeyCode Parse(string name) => Enum.TryParse<KeyCode>(name, true, out var k) ? k : KeyCode.None;
        public static bool GetButton(string buttonName) => held.Contains("btn:" + buttonName);
        public static bool GetButtonDown(string buttonName) => down.Contains("btn:" + buttonName);
        public static bool GetButtonUp(string buttonName) => up.Contains("btn:" + buttonName);
        public static bool GetMouseButton(int button) => held.Contains("Mouse" + button);
        public static bool GetMouseButtonDown(int button) => down.Contains("Mouse" + button);
        public static bool GetMouseButtonUp(int button) => up.Contains("Mouse" + button);
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        /// <summary>
        /// touchCount is always 0 here even though isMobilePlatform is true.
        /// </summary>
        public static int touchCount => 0;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    // Kept in memory for the run; Engine.Reset clears it.
    public class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
        public static void Save() { }
    }

    public class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => Engine.Record("log", message?.ToString() ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Engine.Record("warn", message?.ToString() ?? "Null");
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Engine.Record("error", message?.ToString() ?? "Null");
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => Engine.Error(exception);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0) { }
        public static void Break() { }
    }

    public sealed class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static int sleepTimeout { get; set; }
    }
    public sealed class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
}
