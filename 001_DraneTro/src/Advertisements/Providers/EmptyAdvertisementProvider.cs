/*
 * Answers every ad request as a no-fill, so Advertisement moves on to the next provider, or fails
 * the request with NoFills when this provider is the last one asked.
 */
using DraneTro.Async;

namespace DraneTro.Advertisements.Providers
{
	/// <summary>
	/// A provider with no ads: every show fails with AdNotAvailableException (NoFills).
	/// </summary>
	public class EmptyAdvertisementProvider : IAdvertisementProvider
	{
		public string Name => "empty";

		public Future Initialize() => Future.Value();

		public Future ShowBanner(string placement) => NoFill("Banner", placement);

		/// <summary>
		/// Succeeds at once, so Advertisement.HideBanner, which waits for every provider, is not
		/// held up.
		/// </summary>
		public Future HideBanner(BannerHideOptions options) => Future.Value();

		public Future ShowRewarded(string placement) => NoFill("Rewarded", placement);

		public Future ShowInterstitial(string placement) => NoFill("Interstitial", placement);

		static Future NoFill(string adType, string placement)
		{
			return Future.Error(new AdNotAvailableException(adType, placement, AdNotAvailableReason.NoFills));
		}
	}
}
