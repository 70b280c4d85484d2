/*
 * Calls MoPub.Initialize for three ad unit ids whenever an instance is constructed. Each Register
 * method hands the request builder back unchanged and adds nothing to the ad request.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.MoPub;

namespace DraneTro.Advertisements.Providers.Mediators
{
	public class MoPubAdMobMediator : IAdMobMediator
	{
		public MoPubAdMobMediator()
		{
			MoPub.Initialize("MOPUB_AD_UNIT_ID_1");
			MoPub.Initialize("MOPUB_AD_UNIT_ID_2");
			MoPub.Initialize("MOPUB_AD_UNIT_ID_3");
		}

		public AdRequest.Builder RegisterInterstitialMediator(AdRequest.Builder builder)
		{
			return builder;
		}

		public AdRequest.Builder RegisterRewardedMediator(AdRequest.Builder builder)
		{
			return builder;
		}

		public AdRequest.Builder RegisterBannerMediator(AdRequest.Builder builder)
		{
			return builder;
		}
	}
}
