// Stand-in for Soomla's UnityKeyValuePair: a key and a value; the game's UnityNameValuePair keeps
// the key its own way, so Key is virtual and the constructor sets it through the override.
namespace UnityEngine.Soomla.Traceback
{
    public class UnityKeyValuePair<K, V>
    {
        public virtual K Key { get; set; }
        public V Value { get; set; }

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
