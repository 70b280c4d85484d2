using System;
using DraneTro.Async;

namespace DraneTro.Purchasing {
	/// <summary>
	/// In-app store addressed by product alias.
	/// </summary>
	public interface IStore {
		event Action<ProductInfo> ProductPurchased;
		event Action<ProductInfo, ProductRestoreSource> ProductRestored;

		/// <summary>
		/// Number of products the player holds a receipt for.
		/// </summary>
		int purchasesCount { get; }

		/// <summary>
		/// Completes when the purchase is paid and validated; fails with StoreException, or
		/// OperationCanceledException when the player cancels.
		/// </summary>
		Future BuyProduct(string productAlias);

		string GetProductPrice(string productAlias);

		bool HasProduct(string productAlias);

		/// <summary>
		/// Completes with the number of restored products.
		/// </summary>
		Future<int> RestorePurchases();
	}
}
