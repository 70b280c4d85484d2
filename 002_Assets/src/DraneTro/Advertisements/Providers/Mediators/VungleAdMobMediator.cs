using GoogleMobileAds.Api;

namespace DraneTro.Advertisements.Providers.Mediators
{
	public class VungleAdMobMediator : IAdMobMediator
	{
		/// <summary>
		/// Vungle needs no set-up of its own here; the Register methods return the builder
		/// unchanged, adding nothing to requests.
		/// </summary>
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
