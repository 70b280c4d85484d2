namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This is the only member, so default(NativeAdType) is CustomTemplate.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom template based native ad.
        /// </summary>
        CustomTemplate,
    };
}
