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
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime { get; set; } = Engine.Step;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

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
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int targetFrameRate { get; set; } = 30;
        public static string lastOpenedURL { get; private set; }
        public static bool quitRequested { get; private set; }
        public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("OpenURL " + url); }
        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }
    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("UNITY_DEVICE_ID") ?? "device-" + Environment.MachineName; } }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    /// <summary>Log lines go to standard output.</summary>
    public static class Debug
    {
        public static event Action<string, LogType> logged;
        static void Write(string prefix, object message, LogType type)
        {
            var text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(prefix + text);
            if (logged != null) logged(text, type);
        }
        public static void Log(object message) { Write("", message, LogType.Log); }
        public static void LogWarning(object message) { Write("Warning: ", message, LogType.Warning); }
        public static void LogError(object message) { Write("Error: ", message, LogType.Error); }
        public static void LogException(Exception e) { Write("Exception: ", e, LogType.Exception); }
    }
}
