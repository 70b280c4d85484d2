// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductCatalog: the product list read from the
// Resources text asset "IAPProductCatalog" (JSON: {"products":[{"id":"..","type":"NonConsumable"}]});
// empty when there is no such asset.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    [Serializable]
    public partial class ProductCatalogItem
    {
        public string id;
        public ProductType type;
    }

    [Serializable]
    public partial class ProductCatalog
    {
        public List<ProductCatalogItem> products = new List<ProductCatalogItem>();

        public static ProductCatalog LoadDefaultCatalog()
        {
            var asset = Resources.Load<TextAsset>("IAPProductCatalog");
            if (asset == null || string.IsNullOrEmpty(asset.text))
                return new ProductCatalog();
            return JsonConvert.DeserializeObject<ProductCatalog>(asset.text) ?? new ProductCatalog();
        }
    }
}
