namespace DraneTro.Advertisements
{
	/// <summary>
	/// Why a provider gave no ad; None marks the request that was served.
	/// </summary>
	public enum AdNotAvailableReason
	{
		None,
		Initialization,
		NoFills,
		LoadTimeout,
	}
}
