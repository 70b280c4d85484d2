/*
 * Tests the purchase layer through the dummy store and through UnityStore, with StandInPurchasing
 * seeded for each test. The constructor writes a product catalog JSON into a Resources folder
 * under the scope directory, points UNITY_RESOURCES_PATH at it, resets StandInPurchasing and gives
 * the no-ads product a price. Dispose undoes these steps. InitializedStore maps the alias "noads"
 * to that product id, records purchase and restore events into the two lists, and waits until the
 * store reports itself initialized. The tests then check prices, unpaid and paid purchases,
 * restores and the error code returned for each refused call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneTro.Purchasing;
using DraneTro.Purchasing.Dummy;
using DraneTro.Purchasing.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace D001Tests
{
    [Collection("Unity")]
    public class StoreTests : IDisposable
    {
        /// <summary>
        /// The same id has to appear in the catalog, in the settings mapping and in the price
        /// metadata, or the lookups in these tests no longer meet.
        /// </summary>
        private const string NO_ADS = "com.game.noads";
        private readonly UnityScope m_scope = new UnityScope();
        /// <summary>
        /// Read when the instance is built, so Dispose can put back whatever value was there
        /// before, including null.
        /// </summary>
        private readonly string m_oldResources = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
        /// <summary>
        /// Filled only by the event handlers attached in InitializedStore; xUnit builds a new
        /// instance for each test, so both lists start empty.
        /// </summary>
        private readonly List<ProductInfo> m_purchased = new List<ProductInfo>();
        private readonly List<ProductRestoreSource> m_restored = new List<ProductRestoreSource>();

        public StoreTests()
        {
            var resources = Path.Combine(m_scope.dir, "Resources");
            Directory.CreateDirectory(resources);
            // The catalog lists the no-ads product as NonConsumable and a gold product as
            // Consumable; only the no-ads product gets price metadata below.
            File.WriteAllText(Path.Combine(resources, "IAPProductCatalog.json"),
                "{\"products\":[{\"id\":\"" + NO_ADS + "\",\"type\":\"NonConsumable\"},{\"id\":\"com.game.gold\",\"type\":\"Consumable\"}]}");
            Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", resources);
            StandInPurchasing.ResetForTest();
            // Sets the display string "$0.99", the amount 0.99 and the currency USD; the test
            // reads back the display string once initialization finishes.
            StandInPurchasing.SetMetadataForTest(NO_ADS, "$0.99", 0.99m, "USD");
        }

        public void Dispose()
        {
            StandInPurchasing.ResetForTest();
            Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", m_oldResources);
            m_scope.Dispose();
        }

        private UnityStore InitializedStore()
        {
            var settings = ScriptableObject.CreateInstance<UnityStoreProductsSettings>();
            // FromJsonOverwrite fills the private serialized arrays, so the alias "noads" sits at
            // the same index as NO_ADS.
            JsonUtility.FromJsonOverwrite("{\"m_aliases\":[\"noads\"],\"m_ids\":[\"" + NO_ADS + "\"]}", settings);
            var store = new UnityStore();
            store.ProductPurchased += info => m_purchased.Add(info);
            store.ProductRestored += (info, source) => m_restored.Add(source);

            var init = store.Initialize(settings);
            // The price is read before initialization has finished and comes back as the "..."
            // placeholder, so Initialize does not complete synchronously.
            Assert.Equal("...", store.GetProductPrice("noads"));
            UnityScope.Await(init);
            // One frame runs after the await, before the test checks isInitialized.
            Host.Frame();
            Assert.True(store.isInitialized);
            return store;
        }

        /// <summary>
        /// Fails the test unless the future's error is a StoreException, and returns that
        /// exception's error code.
        /// </summary>
        private static StoreError Failure(DraneTro.Async.Future future)
        {
            return Assert.IsType<StoreException>(UnityScope.ErrorOf(future)).error;
        }

        [Fact]
        public void DummyStoreGrantsEverythingForFree()
        {
            IStore store = new DummyStore();

            Assert.Equal("Free", store.GetProductPrice("noads"));
            Assert.False(store.HasProduct("noads"));
            Assert.True(store.BuyProduct("noads").isDone);
            Assert.Equal(1, store.RestorePurchases().value);
        }

        [Fact]
        public void UnityStoreInitializesWithStorePrices()
        {
            var store = InitializedStore();

            Assert.Equal("$0.99", store.GetProductPrice("noads"));
            // An alias that is not in the settings gives null rather than the placeholder.
            Assert.Null(store.GetProductPrice("unknown"));
            Assert.Equal(0, store.purchasesCount);
        }

        [Fact]
        public void UnpaidPurchaseFails()
        {
            var store = InitializedStore();

            // No success was armed, so the purchase fails with PurchaseFailed, raises no event and
            // leaves the product unowned.
            Assert.Equal(StoreError.PurchaseFailed, Failure(store.BuyProduct("noads")));
            Assert.Empty(m_purchased);
            Assert.False(store.HasProduct("noads"));
        }

        [Fact]
        public void PaidPurchaseIsReportedOwnedAndRestored()
        {
            var store = InitializedStore();
            // Arms a successful result for the next purchase of this product id only.
            StandInPurchasing.SucceedNextPurchaseForTest(NO_ADS);

            var buy = store.BuyProduct("noads");
            UnityScope.Await(buy);

            Assert.False(buy.isFailed);
            // The event reports the alias the caller used, not the store id.
            Assert.Equal("noads", Assert.Single(m_purchased).ProductAlias);
            Assert.True(store.HasProduct("noads"));
            Assert.Equal(1, store.purchasesCount);

            // The restore counts the one owned product and raises ProductRestored once, with the
            // Manual source.
            var restore = store.RestorePurchases();
            UnityScope.Await(restore);
            Assert.Equal(1, restore.value);
            Assert.Equal(new[] { ProductRestoreSource.Manual }, m_restored);
        }

        [Fact]
        public void StoreRefusesCallsItCannotServe()
        {
            // A store that was never initialized refuses both buying and restoring with
            // StoreNotInitialized.
            var store = new UnityStore();
            Assert.Equal(StoreError.StoreNotInitialized, Failure(store.BuyProduct("noads")));
            Assert.Equal(StoreError.StoreNotInitialized, Failure(store.RestorePurchases()));

            store = InitializedStore();
            Assert.Equal(StoreError.ProductNotFound, Failure(store.BuyProduct("unknown")));

            // The first purchase is still pending, so a second one is refused with
            // AnotherPurchaseProcessed; the first then fails because no success was armed.
            var first = store.BuyProduct("noads");
            Assert.Equal(StoreError.AnotherPurchaseProcessed, Failure(store.BuyProduct("noads")));
            Assert.Equal(StoreError.PurchaseFailed, Failure(first));

            // A second Initialize fails with a plain InvalidOperationException rather than a
            // StoreException.
            var again = store.Initialize(ScriptableObject.CreateInstance<UnityStoreProductsSettings>());
            Assert.IsType<InvalidOperationException>(UnityScope.ErrorOf(again));
        }
    }
}
