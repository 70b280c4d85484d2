// Stand-in for Unity IAP's UnityEngine.Purchasing.IAPConfigurationHelper: adds a catalog's products to a builder.
namespace UnityEngine.Purchasing
{
    public static partial class IAPConfigurationHelper
    {
        public static void PopulateConfigurationBuilder(ref ConfigurationBuilder builder, ProductCatalog catalog)
        {
            foreach (var product in catalog.products)
                builder.AddProduct(product.id, product.type);
        }
    }
}
