// Stand-in for the Unity engine (UnityEngine), not the engine: only the members that the project's
// scripts, the player, the example and the tests call, behaving as ../shared/standin.md says.
// This file: the application, its log, screen, time, input, PlayerPrefs, SystemInfo and the
// device's Java side.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// The environment variable UNITY_PLATFORM names it (a RuntimePlatform); the Linux player
        /// by default.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer; }
        }

        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static int targetFrameRate { get; set; } = -1;

        internal static void Log(LogType type, string message, string stackTrace = "")
        {
            Console.Error.WriteLine(type + ": " + message);
            logMessageReceived?.Invoke(message, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(LogType.Log, message + ""); }
        public static void LogError(object message) { Application.Log(LogType.Error, message + ""); }
        public static void LogError(object message, Object context) { LogError(message); }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static float dpi { get { return 96; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum KeyCode { Delete = 127, Insert = 277, Home = 278, PageUp = 280 }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return Player.sKeyUp == key; }
        public static int touchCount { get { return Player.sTouchCount; } }
    }

    /// <summary>
    /// Kept in a JSON file, written at every change: the environment variable UNITY_PLAYERPREFS
    /// names it, else it lies in the user's local data folder.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> sPrefs;

        private static string FilePath
        {
            get
            {
                return Path.GetFullPath(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "playerprefs.json"));
            }
        }

        private static Dictionary<string, string> Prefs
        {
            get
            {
                return sPrefs ?? (sPrefs = File.Exists(FilePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, string>());
            }
        }

        /// <summary>
        /// Forgets what was read, so the next call reads the file again, as after a restart.
        /// </summary>
        internal static void Reload() { sPrefs = null; }

        private static void Set(string key, char kind, string value)
        {
            Prefs[key] = kind + value;
            Save();
        }

        private static string Get(string key, char kind)
        {
            return Prefs.TryGetValue(key, out var value) && value[0] == kind ? value.Substring(1) : null;
        }

        private static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }

        public static int GetInt(string key, int defaultValue)
        {
            var value = Get(key, 'i');
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            var value = Get(key, 'f');
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value); }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }
    }

    /// <summary>
    /// Read from this machine; the graphics device is the null device that the stand-in is.
    /// </summary>
    public sealed class SystemInfo
    {
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
        public static int graphicsMemorySize { get { return 0; } }
    }

    /// <summary>
    /// The device's Java side: a call is written to standard output as object.method(arguments).
    /// </summary>
    public class AndroidJavaObject
    {
        private readonly string mName;

        public AndroidJavaObject(string className, params object[] args) { mName = className; }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)(object)new AndroidJavaObject(mName + "." + fieldName);
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine(mName + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
