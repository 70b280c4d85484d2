// Stand-in for Unity IAP's UnityEngine.Purchasing.Security.CrossPlatformValidator. No real store
// exists here, so the only genuine receipts are those the stand-in store issued for a purchase a
// test approved (see StandInPurchasing); every other receipt is rejected with an IAPSecurityException.
// The key data passed in is kept but never read or decoded.
using System;

namespace UnityEngine.Purchasing.Security
{
    public partial class CrossPlatformValidator
    {
        private readonly byte[] m_googlePublicKey;
        private readonly byte[] m_appleRootCert;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            m_googlePublicKey = googlePublicKey;
            m_appleRootCert = appleRootCert;
        }

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string googleBundleId, string appleBundleId)
            : this(googlePublicKey, appleRootCert, googleBundleId)
        {
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            if (string.IsNullOrEmpty(unityIAPReceipt))
                throw new InvalidReceiptDataException("Empty receipt");
            if (!StandInPurchasing.IsIssuedReceipt(unityIAPReceipt))
                throw new InvalidReceiptDataException("Receipt was not issued by the store");
            return new IPurchaseReceipt[]
            {
                new Receipt(StandInPurchasing.ProductIdOfReceipt(unityIAPReceipt), StandInPurchasing.TransactionIdOfReceipt(unityIAPReceipt))
            };
        }

        private sealed class Receipt : IPurchaseReceipt
        {
            public Receipt(string productId, string transactionId)
            {
                productID = productId;
                transactionID = transactionId;
                purchaseDate = DateTime.UtcNow;
            }

            public string productID { get; private set; }
            public string transactionID { get; private set; }
            public DateTime purchaseDate { get; private set; }
        }
    }
}
