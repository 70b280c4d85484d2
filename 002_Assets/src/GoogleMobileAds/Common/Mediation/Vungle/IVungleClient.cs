using GoogleMobileAds.Api.Mediation.Vungle;

namespace GoogleMobileAds.Common.Mediation.Vungle
{
    /// <summary>
    /// The one-argument overload sends no message version. GetCurrentConsentMessageVersion reads
    /// back what the two-argument form set.
    /// </summary>
    public interface IVungleClient
    {
        /// <summary>
        /// Update the consent status.
        /// </summary>
        /// <param name="consentStatus">Consent status to send to Vungle.</param>
        void UpdateConsentStatus(VungleConsent consentStatus);

        /// <summary>
        /// Update the consent status and version.
        /// </summary>
        /// <param name="consentStatus">Consent status to send to Vungle.</param>
        /// <param name="consentMessageVersion">Consent message version to send to Vungle.</param>
        void UpdateConsentStatus(VungleConsent consentStatus, string consentMessageVersion);

        /// <summary>
        /// Get the current GDPR consent status.
        /// </summary>
        VungleConsent GetCurrentConsentStatus();

        /// <summary>
        /// Get the current consent message version.
        /// </summary>
        string GetCurrentConsentMessageVersion();
    }
}
