// Stand-in for the SDKs' event logging (not a vendor type): how the analytics stand-ins write event
// parameters to the log.
using System.Collections;
using System.Collections.Generic;

namespace Stubs
{
    internal static class LogText
    {
        /// <summary>"{k=v, ...}" for a dictionary, nested dictionaries written out too, as the game nests event parameters; "null" for null.</summary>
        internal static string Format(object value)
        {
            var dictionary = value as IDictionary;
            if (dictionary == null) return value == null ? "null" : value.ToString();
            var pairs = new List<string>();
            foreach (DictionaryEntry entry in dictionary)
            {
                pairs.Add(entry.Key + "=" + Format(entry.Value));
            }
            return "{" + string.Join(", ", pairs.ToArray()) + "}";
        }
    }
}
