// Stand-in for Unity IAP's UnityEngine.Purchasing.IAPConfigurationHelper: adds a catalog's products to a builder.
namespace UnityEngine.Purchasing
{
    public static partial class IAPConfigurationHelper
    {
        public static void PopulateConfigurationBuilder(ref ConfigurationBuilder builder, ProductCatalog catalog)
        {
            foreach (var product in catalog.allProducts)
            {
                IDs ids = null;
                if (product.storeIDs != null && product.storeIDs.Count > 0)
                {
                    ids = new IDs();
                    foreach (var storeId in product.storeIDs)
                        ids.Add(storeId.id, storeId.store);
                }
                builder.AddProduct(product.id, product.type, ids);
            }
        }
    }
}
