namespace DraneTro.Purchasing {
	/// <summary>
	/// Manual: found by RestorePurchases; Auto: delivered by the store without a pending purchase.
	/// </summary>
	public enum ProductRestoreSource {
		Manual,
		Auto
	}
}
