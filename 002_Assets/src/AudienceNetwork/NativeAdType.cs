/*
 * Internal two-value enum with explicit codes 0 and 1.
 */
namespace AudienceNetwork
{
  internal enum NativeAdType {
    NativeAd = 0,
    NativeBannerAd = 1
  }
}
