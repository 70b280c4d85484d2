/*
 * Keeps a JSON object in memory and persists it as one file encrypted through the given ICrypt.
 * The constructor loads it at once. Setters, deletes and reads of missing keys mark the data
 * changed, and Save writes the file only when something changed, then raises dataSaved. Values
 * pass between JSONObject and float, int or string through conversions on JSONObject.
 */
using System;
using System.IO;
using DraneTro.Serialization.Json;
using DraneTro.Security.Crypt;

namespace DraneTro.Storage.Json
{
    public class JsonFileStorage : IStorage
    {
        private readonly string m_path;
        private readonly ICrypt m_crypt;

        private JSONObject m_data;
        private bool m_changed;

        /// <summary>
        /// Raised only by Save after a write, not by a direct SetData call.
        /// </summary>
        public event Action dataSaved;

        public JsonFileStorage(string dataPath, ICrypt crypt)
        {
            m_path = dataPath;
            m_crypt = crypt;
            Load();
        }

        private void Load()
        {
            if (File.Exists(m_path))
            {
                var json = m_crypt.Decrypt(File.ReadAllBytes(m_path));
                m_data = JSONObject.Parse(json);
                // Content that parses to anything other than a JSON object is discarded and
                // replaced by an empty object.
                if (m_data.type != JSONObject.Type.OBJECT)
                {
                    m_data = JSONObject.CreateObject();
                }
            }
            else
            {
                m_data = JSONObject.CreateObject();
            }

            // Marks the data changed even right after loading, so the first Save always rewrites
            // the file.
            SetChanged();
        }

        public void DeleteAll()
        {
            m_data.Clear();
            SetChanged();
        }

        public void DeleteKey(string key)
        {
            m_data.RemoveField(key);
            SetChanged();
        }

        public bool HasKey(string key) => m_data.HasField(key);

        /// <summary>
        /// A missing key is written with the default before returning, so a plain read can make the
        /// next Save write the file.
        /// </summary>
        public float GetFloat(string key, float defaultValue = 0)
        {
            if (TryGet(key, out var value))
                return value;

            Set(key, defaultValue);
            return defaultValue;
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            if (TryGet(key, out var value))
                return value;

            Set(key, defaultValue);
            return defaultValue;
        }

        public string GetString(string key, string defaultValue = "")
        {
            if (TryGet(key, out var value))
                return value;

            Set(key, defaultValue);
            return defaultValue;
        }

        public void SetFloat(string key, float value) => Set(key, value);

        public void SetInt(string key, int value) => Set(key, value);

        public void SetString(string key, string value) => Set(key, value);

        private bool TryGet(string key, out JSONObject value)
        {
            if (m_data.HasField(key))
            {
                value = m_data[key];
                return true;
            }

            value = null;
            return false;
        }

        private void Set(string key, JSONObject value)
        {
            m_data.SetField(key, value);
            SetChanged();
        }

        public bool Save()
        {
            if (!m_changed)
                return false;

            // SetData writes the file and clears the changed flag.
            SetData(m_data);

            dataSaved?.Invoke();
            return true;
        }

        /// <summary>
        /// Returns the live object, so changes made through it do not set the changed flag and are
        /// written only once something else marks a change.
        /// </summary>
        public JSONObject GetData() => m_data;

        /// <summary>
        /// Replaces the data and writes it at once, whether or not it changed.
        /// </summary>
        public void SetData(JSONObject data)
        {
            m_data = data;
            m_changed = false;
            var json = m_data.Stringify();

            // The old file is deleted before the new bytes are written.
            if (File.Exists(m_path))
                File.Delete(m_path);

            File.WriteAllBytes(m_path, m_crypt.Encrypt(json));
        }

        private void SetChanged() => m_changed = true;
    }
}
