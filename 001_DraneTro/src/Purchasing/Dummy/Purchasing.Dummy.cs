/*
 * Implements IStore with fixed answers: prices are always "Free", no product is ever owned,
 * purchases and restores complete at once, and this class never raises its events.
 */
using System;
using DraneTro.Async;
using DraneTro.Purchasing;
 
namespace DraneTro.Purchasing.Dummy {
	public class DummyStore : IStore {
		public event Action<ProductInfo> ProductPurchased;
		public event Action<ProductInfo, ProductRestoreSource> ProductRestored;
 
		public int purchasesCount { get { return 1; } }
 
		public Future BuyProduct(string productId) {
			return Future.Value();
		}
 
		public string GetProductPrice(string productId) {
			return "Free";
		}
 
		public bool HasProduct(string productId) {
			return false;
		}
 
		public Future<int> RestorePurchases() {
			return Future.Value(1);
		}
	}
}
