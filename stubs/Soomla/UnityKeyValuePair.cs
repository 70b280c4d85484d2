// Stand-in for Soomla's UnityKeyValuePair: a key and a value that subclasses may store their own
// way (Key and Value are virtual, and the constructor sets them through the overrides).
namespace UnityEngine.Soomla.Traceback
{
    public class UnityKeyValuePair<K, V>
    {
        public virtual K Key { get; set; }
        public virtual V Value { get; set; }

        public UnityKeyValuePair()
        {
        }

        public UnityKeyValuePair(K key, V value)
        {
            Key = key;
            Value = value;
        }
    }
}
