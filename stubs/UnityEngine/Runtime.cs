// Stand-in for the rest of the UnityEngine runtime the game calls: Debug (standard output with the level),
// Time, Application (LoadLevel through the scene table), Screen, Input (no touches; location off),
// PlayerPrefs (kept in a file under persistentDataPath), Resources (prefabs from the table, blank art),
// yield instructions, and the device-only classes as plain no-ops.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_Lock = new object();
        static void Write(string level, object message)
        {
            // Unity sends these messages to its console and player log; here every level goes to
            // standard output as one line with a bracketed level in front, and the context object
            // is ignored.
            lock (s_Lock) Console.Out.WriteLine("[" + level + "] " + message);
        }
        public static void Log(object message) { Write("Log", message); }
        public static void Log(object message, Object context) { Write("Log", message); }
        public static void LogFormat(string format, params object[] args) { Write("Log", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogWarning(object message, Object context) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogError(object message, Object context) { Write("Error", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error", string.Format(format, args)); }
        public static void LogException(Exception e) { Write("Exception", e); }
        /// <summary>
        /// Both methods do nothing here, whereas Unity draws the line in the Scene view and Break
        /// pauses the editor.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void Break() { }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// The clock moves only when Advance is called. deltaTime is the step passed in, and
        /// timeScale is not applied to it, unlike Unity. The real-time properties here return game
        /// time.
        /// </summary>
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float realtimeSinceStartup { get { return time; } }
        public static float timeSinceLevelLoad { get { return time; } }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt) { deltaTime = dt; time += dt; frameCount++; }
    }

    public enum RuntimePlatform { WindowsEditor = 7, WindowsPlayer = 2, OSXEditor = 0, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static string s_LoadedLevel = "";
        static string s_Persistent;
        public static int targetFrameRate = 30;
        public static bool runInBackground = true;
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static string version { get { return "1.0"; } }
        public static string loadedLevelName { get { return s_LoadedLevel; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        /// <summary>The folder PlayerPrefs and saved files live in: "persistent" under the working folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                // Unity's path is a per-product folder that cannot be set; here it is "persistent"
                // under the working folder, and setting it makes PlayerPrefs read from the new
                // place.
                if (s_Persistent == null) { s_Persistent = Path.Combine(Directory.GetCurrentDirectory(), "persistent"); Directory.CreateDirectory(s_Persistent); }
                return s_Persistent;
            }
            set { s_Persistent = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
        }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        /// <summary>
        /// This is the same folder as persistentDataPath, unlike Unity, which has a separate cache
        /// folder.
        /// </summary>
        public static string temporaryCachePath { get { return persistentDataPath; } }
        public static bool isQuitting { get; internal set; }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        /// <summary>
        /// Unity closes the player; here a flag is set and a line is logged, and the program keeps
        /// running.
        /// </summary>
        public static void Quit() { isQuitting = true; Debug.Log("[UnityPlayer] Application.Quit"); }
        /// <summary>The last URL the game asked to open (nothing opens here).</summary>
        public static string openedURL { get; private set; }
        public static void OpenURL(string url) { openedURL = url; Debug.Log("[UnityPlayer] OpenURL " + url); }
        public static void CaptureScreenshot(string file, int superSize) { CaptureScreenshot(file); }
        public static void CaptureScreenshot(string file)
        {
            string path = Path.IsPathRooted(file) ? file : Path.Combine(persistentDataPath, file);
            // Unity writes a PNG of the screen; here the file is written empty.
            File.WriteAllBytes(path, new byte[0]);
            Debug.Log("[UnityPlayer] CaptureScreenshot " + path);
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static float dpi = 96;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public TouchPhase phase; public Vector2 position; public int fingerId; }
    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude { get { return 0; } }
        public float longitude { get { return 0; } }
        public float altitude { get { return 0; } }
        public float horizontalAccuracy { get { return 0; } }
        public float verticalAccuracy { get { return 0; } }
        public double timestamp { get { return 0; } }
    }

    /// <summary>The machine has no location service: it is off.</summary>
    public class LocationService
    {
        public bool isEnabledByUser { get { return false; } }
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData { get { return new LocationInfo(); } }
        /// <summary>
        /// Start fails at once, where Unity first reports Initializing.
        /// </summary>
        public void Start() { status = LocationServiceStatus.Failed; }
        public void Start(float a, float b) { Start(); }
        public void Stop() { status = LocationServiceStatus.Stopped; }
    }

    public enum KeyCode { None = 0, Escape = 27, Return = 13, Space = 32 }

    public static class Input
    {
        public static readonly LocationService location = new LocationService();
        /// <summary>
        /// There is no input here: no touches, no keys, no mouse buttons.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int i) { return new Touch(); }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetKeyDown(KeyCode k) { return false; }
        public static bool GetKey(KeyCode k) { return false; }
        public static bool GetMouseButtonDown(int b) { return false; }
        public static bool GetMouseButtonUp(int b) { return false; }
        public static bool GetMouseButton(int b) { return false; }
    }

    public static class Handheld { public static void Vibrate() { Debug.Log("[UnityPlayer] Vibrate"); } }

    /// <summary>PlayerPrefs kept in persistentDataPath/PlayerPrefs.txt, one "key\ttype\tvalue" a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static readonly object s_Lock = new object();
        /// <summary>
        /// Unity stores a type with each key, so GetInt on a string key gives the default. Here
        /// only the text is kept, so SetString("k", "5") followed by GetInt("k") gives 5. Every
        /// change also rewrites the whole file at once.
        /// </summary>
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reload() { lock (s_Lock) s_Values = null; }
        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return s_Values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { char n = s[++i]; b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n); }
                else b.Append(s[i]);
            }
            return b.ToString();
        }
        static void Set(string key, string value) { lock (s_Lock) { Values[key] = value; Save(); } }
        static string Get(string key) { lock (s_Lock) return Values.TryGetValue(key, out string v) ? v : null; }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
        public static bool HasKey(string key) { return Get(key) != null; }
        public static void DeleteKey(string key) { lock (s_Lock) { Values.Remove(key); Save(); } }
        public static void DeleteAll() { lock (s_Lock) { Values.Clear(); Save(); } }
        public static void Save()
        {
            lock (s_Lock) File.WriteAllLines(FilePath, Values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)), Encoding.UTF8);
        }
    }

    public static class Resources
    {
        /// <summary>A prefab from the table; art (textures, atlases, sounds) is a blank placeholder.</summary>
        public static Object Load(string path) { return Load(path, null); }
        public static Object Load(string path, Type type)
        {
            // For a path Unity cannot find, Load returns null. Here a missing prefab becomes a
            // bare placeholder GameObject with a warning, and art becomes a blank object, so
            // callers never get null.
            if ((type == null || type == typeof(GameObject) || type == typeof(Object)) && SceneTable.Has(path))
                return SceneTable.Prefab(path);
            if (type == null || type == typeof(Object))
            {
                if (!path.StartsWith("Prefabs/") || path.StartsWith("Prefabs/Atlas")) return new Texture2D(1, 1) { name = Name(path) };
                type = typeof(GameObject);
            }
            if (type == typeof(GameObject))
            {
                Debug.LogWarning("Resources.Load: no prefab " + path + " in the scene table, a bare placeholder");
                GameObject go = new GameObject(Name(path));
                go.m_IsAsset = true;
                return go;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(Name(path));
                go.m_IsAsset = true;
                return go.AddComponent(type);
            }
            Object art = (Object)Activator.CreateInstance(type, true);
            art.name = Name(path);
            return art;
        }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        /// <summary>
        /// LoadAll always returns an empty array, UnloadAsset does nothing, and the operation is
        /// done as soon as it is made.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
        public static void UnloadAsset(Object o) { }
        static string Name(string path) { return path.Substring(path.LastIndexOf('/') + 1); }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds, m_Until;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// The operation is always done at full progress.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public bool allowSceneActivation = true;
    }

    /// <summary>Android's Java bridge: there is no Java side here; calls do nothing and return defaults
    /// (a Java object asked for is an empty one).</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string method, params object[] args) { Debug.Log("[UnityPlayer] AndroidJava " + method); }
        public T Call<T>(string method, params object[] args) { return default(T); }
        public T GetStatic<T>(string field) { return Default<T>(field); }
        public T CallStatic<T>(string method, params object[] args) { return Default<T>(method); }
        static T Default<T>(string name) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T); }
        public void CallStatic(string method, params object[] args) { }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "UnityPlayer stand-in"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }
}
