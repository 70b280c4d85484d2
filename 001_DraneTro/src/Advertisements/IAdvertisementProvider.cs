using DraneTro.Async;

namespace DraneTro.Advertisements
{
	/// <summary>
	/// One ad network. A Show* future succeeds when the ad has done its job (an interstitial
	/// closed, a rewarded ad rewarded), fails with AdNotAvailableException when there is no ad to
	/// show, and with AdCanceledException when the player closed a rewarded ad early.
	/// </summary>
	public interface IAdvertisementProvider
	{
		string Name { get; }

		Future Initialize();

		Future ShowBanner(string placement);

		Future HideBanner(BannerHideOptions options);

		Future ShowRewarded(string placement);

		Future ShowInterstitial(string placement);
	}
}
