using DraneTro.Async;
using DraneTro.Logging;
using UnityEngine.Advertisements;
using UnityAds = UnityEngine.Advertisements.Advertisement;

namespace DraneTro.Advertisements.Providers
{
	/// <summary>
	/// Unity Ads: interstitials come from the Unity placement "video" and rewarded ads from
	/// "rewardedVideo"; the game's placement only names the request. It has no banners, so a
	/// banner request is answered NoFills.
	/// </summary>
	public class UnityAdsAdvertisementProvider : IAdvertisementProvider
	{
		const string InterstitialPlacementId = "video";
		const string RewardedPlacementId = "rewardedVideo";

		readonly string _appId;
		readonly bool _testMode;

		readonly ILog _log = LogManager.GetLogger(typeof(UnityAdsAdvertisementProvider));

		public string Name => "unityads";

		public UnityAdsAdvertisementProvider(string appId, bool testMode)
		{
			_appId = appId;
			_testMode = testMode;
		}

		public Future Initialize() =>
			Future.Run(() =>
			{
				UnityAds.Initialize(_appId, _testMode);
				_log.DebugFormat("Initialized: appId={0}, testMode={1}", _appId, _testMode);
			});

		public Future ShowBanner(string placement) =>
			Future.Error(new AdNotAvailableException("Banner", placement, AdNotAvailableReason.NoFills));

		public Future HideBanner(BannerHideOptions options) => Future.Value();

		public Future ShowInterstitial(string placement) => Show("Interstitial", InterstitialPlacementId, placement, false);

		public Future ShowRewarded(string placement) => Show("Rewarded", RewardedPlacementId, placement, true);

		/// <summary>
		/// Finished completes; Skipped completes an interstitial but cancels a rewarded ad (no
		/// reward); Failed is a no-fill.
		/// </summary>
		Future Show(string adType, string placementId, string placement, bool rewarded) =>
			Future.Run(() =>
			{
				if (!UnityAds.isInitialized) throw new AdNotAvailableException(adType, placement, AdNotAvailableReason.Initialization);
				if (!UnityAds.IsReady(placementId)) throw new AdNotAvailableException(adType, placement, AdNotAvailableReason.NoFills);

				_log.DebugFormat("Show{0}: placement={1}", adType, placement);
				var completer = new Completer();
				UnityAds.Show(placementId, new ShowOptions
				{
					resultCallback = result =>
					{
						if (result == ShowResult.Finished || (result == ShowResult.Skipped && !rewarded))
							completer.Complete();
						else if (result == ShowResult.Skipped)
							completer.CompleteException(new AdCanceledException());
						else
							completer.CompleteException(new AdNotAvailableException(adType, placement, AdNotAvailableReason.NoFills, "show failed"));
					}
				});
				return completer.future;
			});
	}
}
