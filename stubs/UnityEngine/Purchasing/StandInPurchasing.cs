// Stand-in store behind Unity IAP (not a Unity type). Nothing is ever paid here:
// - Initialization succeeds on the next frame with the products asked for (NoProductsAvailable when
//   none were asked for). Their metadata is empty (no price, price 0) unless a test calls
//   SetMetadataForTest.
// - EVERY purchase fails on the next frame with PurchaseFailureReason.PaymentDeclined.
// - ONLY a test's own call StandInPurchasing.SucceedNextPurchaseForTest(productId) makes the next
//   purchase of that product succeed: the product gets a receipt issued by this stand-in and
//   ProcessPurchase is called. CrossPlatformValidator accepts only receipts issued that way.
// - Restoring transactions gives nothing back (callback(true), no products).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public static class StandInPurchasing
    {
        private static readonly object s_lock = new object();
        private static readonly HashSet<string> s_approved = new HashSet<string>();
        private static readonly HashSet<string> s_issuedReceipts = new HashSet<string>();
        private static readonly Dictionary<string, ProductMetadata> s_metadata = new Dictionary<string, ProductMetadata>();

        /// <summary>Test hook: the next purchase of this product succeeds (once).</summary>
        public static void SucceedNextPurchaseForTest(string productId)
        {
            lock (s_lock)
                s_approved.Add(productId);
        }

        /// <summary>Test hook: the store metadata the product gets at its next initialization.</summary>
        public static void SetMetadataForTest(string productId, string localizedPriceString, decimal localizedPrice, string isoCurrencyCode)
        {
            lock (s_lock)
                s_metadata[productId] = new ProductMetadata(localizedPriceString, productId, string.Empty, isoCurrencyCode, localizedPrice);
        }

        /// <summary>Test hook: forgets approvals, metadata, issued receipts and queued callbacks.</summary>
        public static void ResetForTest()
        {
            lock (s_lock)
            {
                s_approved.Clear();
                s_issuedReceipts.Clear();
                s_metadata.Clear();
            }
            StandInPurchasingDispatcher.Clear();
        }

        internal static void Initialize(IStoreListener listener, ProductDefinition[] definitions)
        {
            Product[] products;
            lock (s_lock)
            {
                products = definitions.Select(d =>
                {
                    ProductMetadata m;
                    if (!s_metadata.TryGetValue(d.id, out m))
                        m = new ProductMetadata();
                    return new Product(d, new ProductMetadata(m.localizedPriceString, m.localizedTitle, m.localizedDescription, m.isoCurrencyCode, m.localizedPrice));
                }).ToArray();
            }
            var controller = new Controller(listener, new ProductCollection(products));
            if (products.Length == 0)
                StandInPurchasingDispatcher.Post(() => listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable));
            else
                StandInPurchasingDispatcher.Post(() => listener.OnInitialized(controller, controller));
        }

        private static bool TakeApproval(string productId)
        {
            lock (s_lock)
                return s_approved.Remove(productId);
        }

        internal static bool IsIssuedReceipt(string receipt)
        {
            lock (s_lock)
                return receipt != null && s_issuedReceipts.Contains(receipt);
        }

        private static string IssueReceipt(Product product, string transactionId)
        {
            var receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + transactionId + "\",\"Payload\":\"" + product.definition.id + "\"}";
            lock (s_lock)
                s_issuedReceipts.Add(receipt);
            return receipt;
        }

        internal static string ProductIdOfReceipt(string receipt)
        {
            const string marker = "\"Payload\":\"";
            int start = receipt.IndexOf(marker, StringComparison.Ordinal) + marker.Length;
            return receipt.Substring(start, receipt.Length - start - 2);
        }

        internal static string TransactionIdOfReceipt(string receipt)
        {
            const string marker = "\"TransactionID\":\"";
            int start = receipt.IndexOf(marker, StringComparison.Ordinal) + marker.Length;
            return receipt.Substring(start, receipt.IndexOf('"', start) - start);
        }

        private sealed class Controller : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayStoreExtensions
        {
            private readonly IStoreListener m_listener;
            private readonly ProductCollection m_products;
            private readonly HashSet<Product> m_pending = new HashSet<Product>();

            public Controller(IStoreListener listener, ProductCollection products)
            {
                m_listener = listener;
                m_products = products;
            }

            public ProductCollection products { get { return m_products; } }

            public void InitiatePurchase(string productId)
            {
                var product = m_products.WithID(productId);
                if (product == null)
                {
                    Debug.LogError("Unable to purchase unknown product with id: " + productId);
                    product = new Product(new ProductDefinition(productId, ProductType.Consumable), new ProductMetadata());
                    product.availableToPurchase = false;
                }
                InitiatePurchase(product);
            }

            public void InitiatePurchase(Product product)
            {
                if (product == null)
                {
                    Debug.LogWarning("Trying to purchase null Product");
                    return;
                }
                if (!product.availableToPurchase || m_products.WithID(product.definition.id) != product)
                {
                    StandInPurchasingDispatcher.Post(() => m_listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
                    return;
                }
                if (m_pending.Count > 0)
                {
                    StandInPurchasingDispatcher.Post(() => m_listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending));
                    return;
                }
                if (!TakeApproval(product.definition.id))
                {
                    Debug.Log("Stand-in store: purchase of " + product.definition.id + " not paid");
                    StandInPurchasingDispatcher.Post(() => m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
                    return;
                }
                m_pending.Add(product);
                StandInPurchasingDispatcher.Post(() =>
                {
                    var transactionId = Guid.NewGuid().ToString("N");
                    product.transactionID = transactionId;
                    product.receipt = IssueReceipt(product, transactionId);
                    if (m_listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete)
                        m_pending.Remove(product);
                });
            }

            public void ConfirmPendingPurchase(Product product)
            {
                m_pending.Remove(product);
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T ? (T)(object)this : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                if (callback != null)
                    StandInPurchasingDispatcher.Post(() => callback(true));
            }
        }
    }
}
