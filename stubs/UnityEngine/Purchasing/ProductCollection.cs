// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductCollection: the initialized products.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public partial class ProductCollection
    {
        private readonly Product[] m_Products;

        internal ProductCollection(Product[] products)
        {
            m_Products = products;
        }

        public Product[] all { get { return m_Products; } }

        public HashSet<Product> set { get { return new HashSet<Product>(m_Products); } }

        public Product WithID(string id)
        {
            return m_Products.FirstOrDefault(p => p.definition.id == id);
        }

        public Product WithStoreSpecificID(string id)
        {
            return m_Products.FirstOrDefault(p => p.definition.storeSpecificId == id);
        }
    }
}
