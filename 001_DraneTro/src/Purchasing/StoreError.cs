namespace DraneTro.Purchasing {
	/// <summary>
	/// Why a store call failed; carried by StoreException.
	/// </summary>
	public enum StoreError {
		StoreNotInitialized,
		StoreNotAvailable,
		ProductNotFound,
		ProductNotAvailable,
		AnotherPurchaseProcessed,
		PurchaseFailed,
		InvalidReceipt
	}
}
