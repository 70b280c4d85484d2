// Stand-in for Unity IAP's UnityEngine.Purchasing.Security.CrossPlatformValidator. No real store
// exists here, so the only genuine receipts are those the stand-in store issued for a purchase a
// test approved (see StandInPurchasing); every other receipt is rejected with an IAPSecurityException.
// The key data passed in is never read or decoded.
namespace UnityEngine.Purchasing.Security
{
    public partial class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            string productId = StandInPurchasing.ProductOfReceipt(unityIAPReceipt);
            if (productId == null)
                throw new IAPSecurityException("Receipt was not issued by the store");
            return new IPurchaseReceipt[] { new Receipt(productId) };
        }

        private sealed class Receipt : IPurchaseReceipt
        {
            public Receipt(string productId)
            {
                productID = productId;
            }

            public string productID { get; private set; }
        }
    }
}
