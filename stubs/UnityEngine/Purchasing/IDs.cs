// Stand-in for Unity IAP's UnityEngine.Purchasing.IDs: store name -> store-specific product id.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public partial class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> m_Dic = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores)
                m_Dic[store] = id;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return m_Dic.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return m_Dic.GetEnumerator(); }
    }
}
