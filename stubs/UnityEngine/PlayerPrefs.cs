// Stand-in for Unity's PlayerPrefs: int/float/string keys in memory, kept in "PlayerPrefs.json" under
// Application.persistentDataPath (loaded by Host.Reset, written by Save() and by Application.Quit()).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefsException : Exception
    {
        public PlayerPrefsException(string error) : base(error) { }
    }

    /// <summary>
    /// No method of this class throws PlayerPrefsException, whereas Unity throws it when saved
    /// preferences would exceed the storage allowed on its web platform.
    /// </summary>
    public class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";

        // Each key holds one value: an int, a float or a string.
        static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        sealed class Stored
        {
            public SortedDictionary<string, int> ints { get; set; } = new SortedDictionary<string, int>();
            public SortedDictionary<string, float> floats { get; set; } = new SortedDictionary<string, float>();
            public SortedDictionary<string, string> strings { get; set; } = new SortedDictionary<string, string>();
        }

        static readonly JsonSerializerOptions s_json = new JsonSerializerOptions
        {
            WriteIndented = true,
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals
        };

        internal static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        internal static void Load()
        {
            s_values.Clear();
            string path = FilePath;
            if (!File.Exists(path)) return;
            try
            {
                Stored st = JsonSerializer.Deserialize<Stored>(File.ReadAllText(path), s_json);
                if (st == null) return;
                if (st.ints != null) foreach (var kv in st.ints) s_values[kv.Key] = kv.Value;
                if (st.floats != null) foreach (var kv in st.floats) s_values[kv.Key] = kv.Value;
                if (st.strings != null) foreach (var kv in st.strings) s_values[kv.Key] = kv.Value;
            }
            catch (Exception e)
            {
                Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message);
            }
        }

        public static void Save()
        {
            var st = new Stored();
            foreach (var kv in s_values)
            {
                if (kv.Value is int i) st.ints[kv.Key] = i;
                else if (kv.Value is float f) st.floats[kv.Key] = f;
                else st.strings[kv.Key] = (string)kv.Value;
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(st, s_json));
        }

        public static void SetInt(string key, int value) => s_values[key] = value;
        public static void SetFloat(string key, float value) => s_values[key] = value;
        public static void SetString(string key, string value) => s_values[key] = value ?? "";

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => s_values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => s_values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => s_values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static bool HasKey(string key) => s_values.ContainsKey(key);
        public static void DeleteKey(string key) => s_values.Remove(key);
        public static void DeleteAll() => s_values.Clear();

        // For the host's "prefs" dump: every key with its value, sorted by key.
        internal static SortedDictionary<string, object> Snapshot() => new SortedDictionary<string, object>(s_values, StringComparer.Ordinal);
    }
}
