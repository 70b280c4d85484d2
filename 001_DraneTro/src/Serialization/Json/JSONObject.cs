using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DraneTro.Serialization.Json
{
    /// <summary>
    /// A JSON value (object, array, string, number, bool or null) over a Newtonsoft token. Fields
    /// read through the indexer share the parent's token, so changing them changes the parent.
    /// Plain values convert to and from JSONObject implicitly.
    /// </summary>
    public class JSONObject : IEnumerable<KeyValuePair<string, JSONObject>>
    {
        public enum Type
        {
            NULL,
            STRING,
            NUMBER,
            OBJECT,
            ARRAY,
            BOOL
        }

        private JToken m_token;

        private JSONObject(JToken token)
        {
            m_token = token;
        }

        public static JSONObject CreateObject()
        {
            return new JSONObject(new JObject());
        }

        /// <summary>
        /// Throws JsonReaderException for text that is not JSON.
        /// </summary>
        public static JSONObject Parse(string json)
        {
            // Date-like strings stay strings, as they were written (DateTimeUtils' "O" texts).
            using (var reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return new JSONObject(JToken.ReadFrom(reader));
        }

        /// <summary>
        /// A deep copy: changing it leaves this one as it is.
        /// </summary>
        public JSONObject Copy()
        {
            return new JSONObject(m_token.DeepClone());
        }

        public Type type
        {
            get
            {
                switch (m_token.Type)
                {
                    case JTokenType.Object:
                        return Type.OBJECT;
                    case JTokenType.Array:
                        return Type.ARRAY;
                    case JTokenType.Integer:
                    case JTokenType.Float:
                        return Type.NUMBER;
                    case JTokenType.Boolean:
                        return Type.BOOL;
                    case JTokenType.Null:
                    case JTokenType.Undefined:
                        return Type.NULL;
                    default:
                        return Type.STRING;
                }
            }
        }

        /// <summary>
        /// A missing field reads as null. Setting adds or replaces the field; this must be an
        /// object.
        /// </summary>
        public JSONObject this[string key]
        {
            get
            {
                JToken value;
                if (!AsObject().TryGetValue(key, out value)) return null;
                return new JSONObject(value);
            }
            set { SetField(key, value); }
        }

        public bool HasField(string key)
        {
            var obj = m_token as JObject;
            return obj != null && obj.ContainsKey(key);
        }

        /// <summary>
        /// Adds the field, replacing a field of the same name; null stores a JSON null.
        /// </summary>
        public void AddField(string key, JSONObject value)
        {
            SetField(key, value);
        }

        public void SetField(string key, JSONObject value)
        {
            AsObject()[key] = ReferenceEquals(value, null) ? JValue.CreateNull() : value.m_token;
        }

        public void RemoveField(string key)
        {
            AsObject().Remove(key);
        }

        /// <summary>
        /// Removes every field or element.
        /// </summary>
        public void Clear()
        {
            ((JContainer)m_token).RemoveAll();
        }

        /// <summary>
        /// Compact JSON text.
        /// </summary>
        public string Stringify()
        {
            return m_token.ToString(Formatting.None);
        }

        public override string ToString()
        {
            return Stringify();
        }

        /// <summary>
        /// The fields of an object in order; other values have none.
        /// </summary>
        public IEnumerator<KeyValuePair<string, JSONObject>> GetEnumerator()
        {
            var obj = m_token as JObject;
            if (obj == null) yield break;

            foreach (var property in obj)
                yield return new KeyValuePair<string, JSONObject>(property.Key, new JSONObject(property.Value));
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private JObject AsObject()
        {
            return (JObject)m_token;
        }

        //----------------------------------
        // Conversions. null and JSON null read as null or zero; strings holding numbers convert.

        public static implicit operator JSONObject(string value)
        {
            return new JSONObject(value == null ? JValue.CreateNull() : new JValue(value));
        }

        public static implicit operator JSONObject(int value)
        {
            return new JSONObject(new JValue(value));
        }

        public static implicit operator JSONObject(float value)
        {
            return new JSONObject(new JValue(value));
        }

        public static implicit operator string(JSONObject json)
        {
            if (ReferenceEquals(json, null)) return null;

            switch (json.m_token.Type)
            {
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                case JTokenType.Object:
                case JTokenType.Array:
                    return json.Stringify();
                default:
                    return Convert.ToString(((JValue)json.m_token).Value, CultureInfo.InvariantCulture);
            }
        }

        public static implicit operator int(JSONObject json)
        {
            return ReferenceEquals(json, null) || json.type == Type.NULL ? 0 : json.m_token.ToObject<int>();
        }

        public static implicit operator float(JSONObject json)
        {
            return ReferenceEquals(json, null) || json.type == Type.NULL ? 0f : json.m_token.ToObject<float>();
        }
    }
}
