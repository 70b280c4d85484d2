namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    public interface IUnityAdsClient
    {
        /// <summary>
        /// Set gdpr consent in GDPRConsetn format.
        /// </summary>
        /// <param name="consent">Consent boolean value for UnityAds.</param>
        void SetGDPRConsentMetaData(bool consent);
    }
}
