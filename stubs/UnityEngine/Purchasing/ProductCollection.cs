// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductCollection: the initialized products.
using System.Linq;

namespace UnityEngine.Purchasing
{
    public partial class ProductCollection
    {
        internal ProductCollection(Product[] products)
        {
            all = products;
        }

        public Product[] all { get; private set; }

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }
}
