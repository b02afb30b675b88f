// Stand-in for the engine (UnityEngine): input, saved preferences, application, audio, animator,
// JSON and logging. Input holds what the host has set; nothing here plays sound or draws.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Vector3 acceleration { get; set; }

        public static Touch GetTouch(int index) => touches[index];

        /// <summary>
        /// An axis that was never set reads as 0 here, whereas Unity throws an ArgumentException
        /// for an axis not set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        // The key reads as down during the next frame only.
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static void SetKeyDown(KeyCode key) => down.Add(key);

        internal static void EndFrame() => down.Clear();
    }

    // Kept in playerprefs.json under Application.persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, double> values;

        static Dictionary<string, double> Values()
        {
            string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
            if (path != file)
            {
                file = path;
                values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, double>>(File.ReadAllText(path)) : new Dictionary<string, double>();
            }
            return values;
        }

        static void Set(string key, double value)
        {
            Values()[key] = value;
            Save();
        }

        static void Save()
        {
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out double value) ? (int)value : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);

        public static float GetFloat(string key, float defaultValue = 0) => Values().TryGetValue(key, out double value) ? (float)value : defaultValue;

        public static void SetFloat(string key, float value) => Set(key, value);

        public static bool HasKey(string key) => Values().ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Values().Remove(key);
            Save();
        }
    }

    public static class Application
    {
        static string dataPath = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "PersistentData")).FullName;

        // A folder the host chooses; it is made when it is set.
        public static string persistentDataPath
        {
            get => dataPath;
            set => dataPath = Directory.CreateDirectory(value).FullName;
        }

        public static event Action quitting;

        /// <summary>
        /// This stub only raises quitting and ends nothing, unlike a Unity player, which also
        /// closes.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are written as well as fields here, whereas Unity's JsonUtility writes
        /// fields only.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint) =>
            JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint });

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Pause() => isPlaying = false;

        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Sprite : Object
    {
    }
}
