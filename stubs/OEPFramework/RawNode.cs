// Stand-in for OEPFramework's RawNode: read-only view of parsed JSON config data over Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace OEPFramework
{
    /// <summary>
    /// A node of a JSON tree. Getters take a default that is returned when the key is missing
    /// (or null); a missing node reads as an empty node, so its getters give their defaults.
    /// </summary>
    public class RawNode
    {
        private readonly JToken m_token;

        internal RawNode(JToken token)
        {
            m_token = token;
        }

        /// <summary>
        /// The fields of an object node, each as a RawNode; empty for other nodes.
        /// </summary>
        public Dictionary<string, object> dictionary
        {
            get
            {
                var result = new Dictionary<string, object>();
                var obj = m_token as JObject;
                if (obj != null)
                    foreach (var property in obj)
                        result.Add(property.Key, new RawNode(property.Value));
                return result;
            }
        }

        /// <summary>
        /// The elements of an array node, each as a RawNode; empty for other nodes.
        /// </summary>
        public List<object> array
        {
            get
            {
                var result = new List<object>();
                var arr = m_token as JArray;
                if (arr != null)
                    foreach (var item in arr)
                        result.Add(new RawNode(item));
                return result;
            }
        }

        public bool CheckKey(string key)
        {
            return Get(key) != null;
        }

        public RawNode GetNode(string key)
        {
            return new RawNode(Get(key));
        }

        /// <summary>
        /// Follows a path of keys split by separator, e.g. "a/b" with '/'.
        /// </summary>
        public RawNode GetNode(string path, char separator)
        {
            var node = this;
            foreach (var key in path.Split(separator))
                node = node.GetNode(key);
            return node;
        }

        public RawNode GetNode(int index)
        {
            var arr = m_token as JArray;
            return new RawNode(arr != null && index >= 0 && index < arr.Count ? arr[index] : null);
        }

        public string GetString(string key, string defaultValue = null)
        {
            var value = Get(key);
            return IsNull(value) ? defaultValue : Convert.ToString(((JValue)value).Value, CultureInfo.InvariantCulture);
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            var value = Get(key);
            return IsNull(value) ? defaultValue : value.ToObject<int>();
        }

        public float GetFloat(string key, float defaultValue = 0)
        {
            var value = Get(key);
            return IsNull(value) ? defaultValue : value.ToObject<float>();
        }

        public bool GetBool(string key, bool defaultValue = false)
        {
            var value = Get(key);
            return IsNull(value) ? defaultValue : value.ToObject<bool>();
        }

        /// <summary>
        /// Array getters give an empty array when the key is missing.
        /// </summary>
        public string[] GetStringArray(string key)
        {
            return GetArray(key, node => (string)node.m_token);
        }

        public int[] GetIntArray(string key)
        {
            return GetArray(key, node => node.m_token.ToObject<int>());
        }

        public float[] GetFloatArray(string key)
        {
            return GetArray(key, node => node.m_token.ToObject<float>());
        }

        public T[] GetArray<T>(string key, Func<RawNode, T> create)
        {
            var arr = Get(key) as JArray;
            if (arr == null) return new T[0];

            var result = new T[arr.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = create(new RawNode(arr[i]));
            return result;
        }

        /// <summary>
        /// Builds one value per field of the object under key, in field order.
        /// </summary>
        public Dictionary<string, T> GetDictionary<T>(string key, Func<string, RawNode, T> create)
        {
            var result = new Dictionary<string, T>();
            foreach (var field in GetNode(key).dictionary)
                result.Add(field.Key, create(field.Key, (RawNode)field.Value));
            return result;
        }

        private JToken Get(string key)
        {
            var obj = m_token as JObject;
            return obj == null ? null : obj[key];
        }

        private static bool IsNull(JToken token)
        {
            return token == null || token.Type == JTokenType.Null;
        }
    }
}
