// Stand-in for Unity's PlayerPrefs: kept in a file under Application.persistentDataPath, written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                var path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value) { Values[key] = value; Save(); }
        static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }
}
