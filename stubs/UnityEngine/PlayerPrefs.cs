// Stand-in for Unity's UnityEngine.PlayerPrefs: a dictionary loaded from and saved to PlayerPrefs.json in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public partial class PlayerPrefs
    {
        /// <summary>
        /// Every access takes this lock, so the stub can be called from any thread, unlike Unity,
        /// which throws when PlayerPrefs is used off the main thread.
        /// </summary>
        private static readonly object s_lock = new object();
        private static Dictionary<string, object> s_values;

        /// <summary>
        /// Values live in one JSON file in this stub, unlike Unity, which stores them in a platform
        /// store such as the registry on Windows or a plist on macOS.
        /// </summary>
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return s_values;
                // Dates stay strings: read back exactly as they were saved ("O" round-trip texts).
                var json = JObject.Load(new Newtonsoft.Json.JsonTextReader(new StringReader(File.ReadAllText(FilePath))) { DateParseHandling = Newtonsoft.Json.DateParseHandling.None });
                foreach (var section in new[] { "int", "float", "string" })
                {
                    var values = json[section] as JObject;
                    if (values == null) continue;
                    foreach (var p in values.Properties())
                    {
                        if (section == "int") s_values[p.Name] = (int)p.Value;
                        else if (section == "float") s_values[p.Name] = (float)p.Value;
                        else s_values[p.Name] = (string)p.Value;
                    }
                }
                return s_values;
            }
        }

        public static void SetInt(string key, int value) { lock (s_lock) Values[key] = value; }
        public static void SetFloat(string key, float value) { lock (s_lock) Values[key] = value; }
        public static void SetString(string key, string value) { lock (s_lock) Values[key] = value ?? ""; }

        public static string GetString(string key) { return GetString(key, ""); }

        public static int GetInt(string key, int defaultValue)
        {
            lock (s_lock)
            {
                object v;
                return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
            }
        }

        public static float GetFloat(string key, float defaultValue)
        {
            lock (s_lock)
            {
                object v;
                return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            lock (s_lock)
            {
                object v;
                return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
            }
        }

        public static bool HasKey(string key) { lock (s_lock) return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { lock (s_lock) Values.Remove(key); }

        public static void DeleteAll() { lock (s_lock) Values.Clear(); }

        /// <summary>Writes every key to the file, grouped by type.</summary>
        public static void Save()
        {
            lock (s_lock)
            {
                var ints = new JObject();
                var floats = new JObject();
                var strings = new JObject();
                foreach (var e in Values)
                {
                    if (e.Value is int) ints[e.Key] = (int)e.Value;
                    else if (e.Value is float) floats[e.Key] = (float)e.Value;
                    else strings[e.Key] = (string)e.Value;
                }
                var json = new JObject { { "int", ints }, { "float", floats }, { "string", strings } };
                File.WriteAllText(FilePath, json.ToString());
            }
        }

        /// <summary>Host.Reset: forget the values in memory; the next access reads the file again.</summary>
        internal static void ResetMemory() { lock (s_lock) s_values = null; }
    }
}
