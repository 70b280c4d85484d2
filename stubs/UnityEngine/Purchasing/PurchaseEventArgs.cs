// Stand-in for Unity IAP's UnityEngine.Purchasing.PurchaseEventArgs: the product of a purchase.
namespace UnityEngine.Purchasing
{
    public partial class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }
}
