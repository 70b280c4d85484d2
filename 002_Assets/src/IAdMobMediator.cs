/*
 * Adds mediation setup to an AdRequest.Builder, with one method for each of the interstitial,
 * rewarded and banner formats; each method returns a builder.
 */
using GoogleMobileAds.Api;

public interface IAdMobMediator
{
    AdRequest.Builder RegisterInterstitialMediator(AdRequest.Builder builder);
    AdRequest.Builder RegisterRewardedMediator(AdRequest.Builder builder);
    AdRequest.Builder RegisterBannerMediator(AdRequest.Builder builder);
}
