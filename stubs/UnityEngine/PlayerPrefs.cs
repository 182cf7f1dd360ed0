// Stand-in for Unity's PlayerPrefs: kept in memory, written as a JSON object to the save file the host names.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string path;

        public static void Load(string file)
        {
            path = file;
            prefs = new Dictionary<string, object>();
            try
            {
                using var doc = JsonDocument.Parse(File.ReadAllText(file));
                foreach (var p in doc.RootElement.EnumerateObject())
                    prefs[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
                        : p.Value.TryGetInt32(out var i) ? i : (object)(float)p.Value.GetDouble();
            }
            catch { prefs.Clear(); }
        }

        /// <summary>
        /// Writes a JSON file at the path given to Load, and nothing if Load was never called;
        /// Unity keeps PlayerPrefs in per-platform storage.
        /// </summary>
        public static void Save() { if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(prefs)); }
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) => prefs.Remove(key);
        public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
    }
}
