// Stand-in store behind Unity IAP (not a Unity type). Nothing is ever paid here:
// - Initialization answers on the next frame: OnInitialized with the products asked for, or
//   OnInitializeFailed(NoProductsAvailable) when none were. Prices are empty (price 0) unless a test
//   calls SetMetadataForTest.
// - EVERY purchase fails on the next frame with PurchaseFailureReason.PaymentDeclined.
// - ONLY a test's own call SucceedNextPurchaseForTest(productId) makes the next purchase of that
//   product succeed: the product gets a receipt issued here and ProcessPurchase is called.
//   CrossPlatformValidator accepts only receipts issued that way.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine.Purchasing
{
    public static class StandInPurchasing
    {
        private static readonly HashSet<string> s_approved = new HashSet<string>();
        private static readonly Dictionary<string, ProductMetadata> s_metadata = new Dictionary<string, ProductMetadata>();
        private static readonly Dictionary<string, string> s_receiptProducts = new Dictionary<string, string>();

        /// <summary>Test hook: the next purchase of this product succeeds (once).</summary>
        public static void SucceedNextPurchaseForTest(string productId)
        {
            s_approved.Add(productId);
        }

        /// <summary>Test hook: the price the product gets at its next initialization.</summary>
        public static void SetMetadataForTest(string productId, string localizedPriceString, decimal localizedPrice, string isoCurrencyCode)
        {
            s_metadata[productId] = new ProductMetadata(localizedPriceString, localizedPrice, isoCurrencyCode);
        }

        /// <summary>Test hook: forgets approvals, prices and issued receipts (queued callbacks go with Host.Reset).</summary>
        public static void ResetForTest()
        {
            s_approved.Clear();
            s_metadata.Clear();
            s_receiptProducts.Clear();
        }

        internal static void Initialize(IStoreListener listener, List<ProductDefinition> definitions)
        {
            var products = definitions.Select(d => new Product(d, MetadataOf(d.id))).ToArray();
            var controller = new Controller(listener, new ProductCollection(products));
            if (products.Length == 0)
                NextFrame.Post(() => listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable));
            else
                NextFrame.Post(() => listener.OnInitialized(controller, controller));
        }

        private static ProductMetadata MetadataOf(string productId)
        {
            ProductMetadata metadata;
            return s_metadata.TryGetValue(productId, out metadata) ? metadata : new ProductMetadata(string.Empty, 0m, string.Empty);
        }

        // The product id a receipt was issued for; null for a receipt this store never issued.
        internal static string ProductOfReceipt(string receipt)
        {
            string productId;
            return receipt != null && s_receiptProducts.TryGetValue(receipt, out productId) ? productId : null;
        }

        private sealed class Controller : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener m_listener;

            public Controller(IStoreListener listener, ProductCollection products)
            {
                m_listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                string id = product.definition.id;
                if (!s_approved.Remove(id))
                {
                    Debug.Log("Stand-in store: purchase of " + id + " not paid");
                    NextFrame.Post(() => m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
                    return;
                }
                NextFrame.Post(() =>
                {
                    product.receipt = "stand-in receipt " + Guid.NewGuid().ToString("N") + " for " + id;
                    s_receiptProducts[product.receipt] = id;
                    m_listener.ProcessPurchase(new PurchaseEventArgs(product));
                });
            }
        }
    }
}
