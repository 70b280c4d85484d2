// Stand-in for Unity's UnityEngine.JsonUtility: Unity's field rules (public or [SerializeField], [Serializable] types) over Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>Sets the serialized fields the JSON names; the others keep their values.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new System.ArgumentNullException("objectToOverwrite");
            if (string.IsNullOrEmpty(json)) return;
            SerialJson.Populate(objectToOverwrite, JObject.Parse(json), null);
        }
    }
}
