/*
 * Passes each storage call straight to Unity's PlayerPrefs with no key changes or encryption. Save
 * always reports true.
 */
using UnityEngine;

namespace DraneTro.Storage
{
    public class PlayerPrefsStorage : IStorage
    {
        public void DeleteAll() => PlayerPrefs.DeleteAll();

        public void DeleteKey(string key) => PlayerPrefs.DeleteKey(key);

        public float GetFloat(string key, float defaultValue = 0) => PlayerPrefs.GetFloat(key, defaultValue);

        public int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);

        /// <summary>
        /// The default is a two-character string of quote marks, not an empty string.
        /// </summary>
        public string GetString(string key, string defaultValue = "\"\"") => PlayerPrefs.GetString(key, defaultValue);

        public bool HasKey(string key) => PlayerPrefs.HasKey(key);

        public bool Save()
        {
            PlayerPrefs.Save();
            return true;
        }

        public void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);

        public void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);

        public void SetString(string key, string value) => PlayerPrefs.SetString(key, value);
    }
}
