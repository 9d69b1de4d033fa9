// Stand-in for Unity's engine services (Time, Debug, Input, Application, Resources, PlayerPrefs, JsonUtility): only
// what the game's scripts, the example and the tests call, with the behaviour of Unity's default settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        // Every frame lasts 0.02 s of game time, scaled.
        public static float deltaTime => unscaledDeltaTime * timeScale;

        public static float unscaledDeltaTime => 0.02f;

        public static float timeScale { get; set; } = 1f;

        internal static float time;
    }

    // Unity's log goes to its console, not to the screen: here, to standard error.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    // The default input settings: Horizontal is RightArrow or D minus LeftArrow or A, Jump is Space; other names read
    // false or 0. Keys pressed or let go count as down or up for one frame.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetButton(string buttonName) => buttonName == "Jump" && held.Contains(KeyCode.Space);

        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && down.Contains(KeyCode.Space);

        public static bool GetButtonUp(string buttonName) => buttonName == "Jump" && up.Contains(KeyCode.Space);

        public static float GetAxisRaw(string axisName) => axisName != "Horizontal" ? 0f
            : (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1f : 0f)
            - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1f : 0f);
    }

    public static class Application
    {
        public static void Quit() => Host.QuitCalled = true;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();

        public static T Load<T>(string path) where T : Object
        {
            return assets.TryGetValue(path, out GameObject asset) ? asset.GetComponent<T>() : null;
        }
    }

    // Kept in one JSON file outside the repository (the setting UNITY_PLAYERPREFS names another), so a second run still
    // has them; written by Save.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d",
                "PlayerPrefs.json");

        private static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        public static string GetString(string key) => Values.TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value) => Values[key] = value;

        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    // Public fields to and from JSON; null or an empty string reads as null.
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            return string.IsNullOrEmpty(json) ? default : JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
