// Stand-in for Unity's Time, Application, Screen, SystemInfo and Debug, as the game uses them.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeSinceLevelLoad { get { return time; } }
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime { get; set; } = Engine.Step;
        public static float fixedTime { get { return time; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float maximumDeltaTime { get; set; } = 0.3333f;

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            realtimeSinceStartup += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The writable data folder: the setting UNITY_PERSISTENT_DATA_PATH, else ./data.</summary>
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "data");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string dataPath { get { return Engine.AssetsPath; } }
        public static string streamingAssetsPath { get { return Path.Combine(Engine.AssetsPath ?? ".", "StreamingAssets"); } }
        public static string temporaryCachePath { get { return persistentDataPath; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string version { get; set; } = "1.0";
        public static string bundleIdentifier { get { return "com.game.rpg2d"; } }
        public static string identifier { get { return bundleIdentifier; } }
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        public static string loadedLevelName { get { return Engine.activeScene; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string lastOpenedURL { get; private set; }
        public static bool quitRequested { get; private set; }
        public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("OpenURL " + url); }
        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi { get { return 160f; } }
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("UNITY_DEVICE_ID") ?? "device-" + Environment.MachineName; } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int systemMemorySize { get { return 4096; } }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    /// <summary>Log lines go to standard output.</summary>
    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static event Action<string, LogType> logged;
        static void Write(string prefix, object message, LogType type)
        {
            var text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(prefix + text);
            if (logged != null) logged(text, type);
        }
        public static void Log(object message) { Write("", message, LogType.Log); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning: ", message, LogType.Warning); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Write("Error: ", message, LogType.Error); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception e) { Write("Exception: ", e, LogType.Exception); }
        public static void LogException(Exception e, Object context) { LogException(e); }
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError(message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void Break() { }
    }
}
