using System;

namespace DraneTro.Advertisements
{
	/// <summary>
	/// A provider has no ad to show. It is an InvalidOperationException, so callers treating an
	/// unavailable operation that way (e.g. the "Operation not available" toast) cover it.
	/// </summary>
	public class AdNotAvailableException : InvalidOperationException
	{
		public AdNotAvailableReason Reason { get; private set; }
		/// <summary>
		/// The network's last error text, or null.
		/// </summary>
		public string LastError { get; private set; }

		public AdNotAvailableException(string adType, string placement, AdNotAvailableReason reason, string lastError = null)
			: base(string.Format("{0} ad not available for placement '{1}': {2}{3}", adType, placement, reason, lastError == null ? "" : " (" + lastError + ")"))
		{
			Reason = reason;
			LastError = lastError;
		}
	}
}
