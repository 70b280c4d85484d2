using System.Collections.Generic;

namespace DraneTro.Advertisements
{
	/// <summary>
	/// One ad request as Advertisement processed it: the providers asked, in order, and what each
	/// answered. The served request (if any) has Result None.
	/// </summary>
	public class AdRequestStats
	{
		public class ProviderRequest
		{
			public IAdvertisementProvider Provider { get; private set; }
			public AdNotAvailableReason Result { get; private set; }
			/// <summary>
			/// The provider's error text, or null.
			/// </summary>
			public string Message { get; private set; }

			public ProviderRequest(IAdvertisementProvider provider, AdNotAvailableReason result, string message)
			{
				Provider = provider;
				Result = result;
				Message = message;
			}
		}

		private readonly List<ProviderRequest> m_requests = new List<ProviderRequest>();

		/// <summary>
		/// "Banner", "Interstitial" or "Rewarded".
		/// </summary>
		public string AdType { get; private set; }
		public string Placement { get; private set; }

		public ProviderRequest[] Requests
		{
			get { return m_requests.ToArray(); }
		}

		/// <summary>
		/// The request's outcome: the last provider's answer (None when it served the ad), or
		/// Initialization when no provider was asked.
		/// </summary>
		public AdNotAvailableReason Result
		{
			get { return m_requests.Count == 0 ? AdNotAvailableReason.Initialization : m_requests[m_requests.Count - 1].Result; }
		}

		public AdRequestStats(string adType, string placement)
		{
			AdType = adType;
			Placement = placement;
		}

		internal void Add(IAdvertisementProvider provider, AdNotAvailableReason result, string message)
		{
			m_requests.Add(new ProviderRequest(provider, result, message));
		}
	}
}
