/*
 * A string-keyed pair whose Key lives in the public name field, so reading or setting Key goes
 * through name rather than the base storage.
 */
namespace UnityEngine.Soomla.Traceback
{
    /// <summary>
    /// Yet another key-value pair class.
    /// </summary>
    public class UnityNameValuePair<V> : UnityKeyValuePair<string, V>
    {
        /// <summary>
        /// Backing value for the overridden Key; null until set.
        /// </summary>
        public string name = null;

        public override string Key
        {
            get { return this.name; } set { this.name = value; }
        }

        public UnityNameValuePair() {}
        public UnityNameValuePair(string key, V value) : base(key, value) {}
    }
}
