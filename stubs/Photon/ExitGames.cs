// Stand-in for ExitGames.Client.Photon (Photon's client library): the property table, received events and send options.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>Photon's key-value table: a missing key reads as null.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get
            {
                object value;
                return TryGetValue(key, out value) ? value : null;
            }
            set { base[key] = value; }
        }
    }

    /// <summary>An event as a client receives it.</summary>
    public class EventData
    {
        public byte Code;
        public object CustomData;
    }

    /// <summary>How a message travels; the loopback delivers every message.</summary>
    public struct SendOptions
    {
        public static readonly SendOptions SendReliable = new SendOptions();
    }
}
