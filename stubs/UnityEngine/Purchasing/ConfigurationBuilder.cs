// Stand-in for Unity IAP's UnityEngine.Purchasing.ConfigurationBuilder: the products to initialize.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public partial class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

        private ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public HashSet<ProductDefinition> products { get { return new HashSet<ProductDefinition>(m_Products); } }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            return AddProduct(id, type, null);
        }

        // The stand-in store is no particular platform, so a product keeps its own id as store id.
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            m_Products.RemoveAll(p => p.id == id);
            m_Products.Add(new ProductDefinition(id, id, type));
            return this;
        }

        internal ProductDefinition[] Definitions { get { return m_Products.ToArray(); } }
    }
}
