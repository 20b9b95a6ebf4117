// Stand-in for Unity (not the engine): Time, Debug, Screen, Application, PlayerPrefs, Input and Resources.
// Host-facing (not Unity API): Input.Press(KeyCode) (GetKeyDown is true during the next Engine.Frame()),
// Input.mousePosition is settable, Resources.Register(path, asset), Application.quitRequested (set by Quit()).
// Debug output goes to stderr (stdout is the player's screen). PlayerPrefs live as JSON in the file "playerprefs"
// under Application.persistentDataPath ($DWARFHEIM_DATA, else ~/.local/share/Dwarfheim), read at first use and
// written on every Set, DeleteKey and Save.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime => fixedDeltaTime;
        public static float time => Engine.frameCount * fixedDeltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);

        public static void LogException(Exception exception)
        {
            Engine.Exceptions++;
            Console.Error.WriteLine(exception);
        }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("DWARFHEIM_DATA");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "Dwarfheim");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class PlayerPrefs
    {
        // Ints are kept as long and floats as double, as they come back from JSON.
        internal static Dictionary<string, object> prefs;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs");

        static Dictionary<string, object> Prefs => prefs ??= File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
            : new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is long l ? (int)l : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out object v) && v is double d ? (float)d : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void SetInt(string key, int value) => Set(key, (long)value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteKey(string key)
        {
            Prefs.Remove(key);
            Save();
        }

        static void Set(string key, object value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs));
    }

    public enum KeyCode
    {
        None = 0, Escape = 27,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Vector3 mousePosition;

        public static void Press(KeyCode key) => down.Add(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) => assets[path] = asset;

        // A registered asset; else a blank 1x1 Sprite for "Sprites/..." or a silent AudioClip for "Sounds/..."
        // (named after the path's last part, the same one on every load); else null.
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (path.StartsWith("Sprites/")) asset = new Sprite { name = name, bounds = new Bounds(Vector3.zero, new Vector3(1, 1)) };
            else if (path.StartsWith("Sounds/")) asset = new AudioClip { name = name };
            else return null;
            return assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}
