// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductMetadata: the store's price for a product.
namespace UnityEngine.Purchasing
{
    public partial class ProductMetadata
    {
        /// <summary>
        /// Internal here, unlike Unity IAP's public constructor, so only StandInPurchasing creates
        /// prices.
        /// </summary>
        internal ProductMetadata(string priceString, decimal price, string currencyCode)
        {
            localizedPriceString = priceString;
            localizedPrice = price;
            isoCurrencyCode = currencyCode;
        }

        public string localizedPriceString { get; private set; }
        public decimal localizedPrice { get; private set; }
        public string isoCurrencyCode { get; private set; }
    }
}
