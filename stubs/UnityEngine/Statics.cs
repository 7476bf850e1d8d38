// Stand-in for Unity's static services the scripts call: Time, Application, Debug, Input and PlayerPrefs.
// PlayerPrefs is a real store in one JSON file; the PLAYERPREFS_PATH environment variable gives its path, by
// default ~/.unity-standin/PlayerPrefs.json. Not Unity itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        internal static double now;

        // Simulated: one frame is 1/targetFrameRate seconds of game time, scaled by timeScale.
        public static float deltaTime
        {
            get { return timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); }
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static int loadedLevel = 0;
        /// <summary>
        /// Always false in this stub, unlike Unity, which gives true on Android and iOS.
        /// </summary>
        public static bool isMobilePlatform { get { return false; } }

        // Takes effect at the end of the frame, through the loader the host registered.
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }

        public static void OpenURL(string url) { Console.WriteLine("Opening URL: " + url); }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error, where Unity writes to its console and log file.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// An axis that was never set gives 0 here, unlike Unity, which throws an ArgumentException
        /// for an axis name missing from its input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> data;

        public static string path
        {
            get
            {
                string set = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                return string.IsNullOrEmpty(set)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-standin", "PlayerPrefs.json")
                    : set;
            }
        }

        private static Dictionary<string, object> Data
        {
            get
            {
                if (data == null)
                {
                    data = new Dictionary<string, object>();
                    if (File.Exists(path))
                    {
                        foreach (var entry in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
                        {
                            var typed = entry.Value.EnumerateObject().GetEnumerator();
                            typed.MoveNext();
                            JsonProperty v = typed.Current;
                            data[entry.Name] = v.Name == "int" ? v.Value.GetInt32() : v.Name == "float" ? v.Value.GetSingle() : v.Value.GetString();
                        }
                    }
                }
                return data;
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            return Data.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Data[key] = value; }
        public static void SetFloat(string key, float value) { Data[key] = value; }
        public static void SetString(string key, string value) { Data[key] = value; }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { Data.Remove(key); }

        public static void Save()
        {
            var typed = new Dictionary<string, Dictionary<string, object>>();
            foreach (var kv in Data)
                typed[kv.Key] = new Dictionary<string, object> { { kv.Value is int ? "int" : kv.Value is float ? "float" : "string", kv.Value } };
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, JsonSerializer.Serialize(typed, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
