// Stand-in for Unity IAP's UnityEngine.Purchasing.ConfigurationBuilder: the products to initialize.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public partial class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        // A product added again replaces the earlier one.
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }
}
