namespace DraneTro.Storage
{
    /// <summary>
    /// Key/value store for progress and settings. Values are typed by the getter used; Save
    /// reports whether anything was written.
    /// </summary>
    public interface IStorage
    {
        bool HasKey(string key);

        int GetInt(string key, int defaultValue = 0);

        void SetInt(string key, int value);

        float GetFloat(string key, float defaultValue = 0);

        void SetFloat(string key, float value);

        string GetString(string key, string defaultValue = "");

        void SetString(string key, string value);

        void DeleteKey(string key);

        void DeleteAll();

        bool Save();
    }
}
