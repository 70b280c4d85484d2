// Stand-in for OEPFramework's RawNodeUtils: parses JSON text into a RawNode.
using Newtonsoft.Json.Linq;

namespace OEPFramework
{
    public static class RawNodeUtils
    {
        /// <summary>
        /// Throws JsonReaderException for text that is not JSON.
        /// </summary>
        public static RawNode FromJSON(string json)
        {
            return new RawNode(JToken.Parse(json));
        }
    }
}
