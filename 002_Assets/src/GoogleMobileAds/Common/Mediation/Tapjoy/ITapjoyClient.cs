namespace GoogleMobileAds.Common.Mediation.Tapjoy
{
    public interface ITapjoyClient
    {
        /// <summary>
        /// Set user consent in IABUSPrivacy_String format
        /// </summary>
        /// <param name="consentString">IABUSPrivacy_String to send to Tapjoy.</param>
        void SetUserConsent(string consentString);

        /// <summary>
        /// Set SubjectToGDPR 
        /// </summary>
        /// <param name="gdprApplicability">SubjectToGDPR to send to Tapjoy.</param>
        void SubjectToGDPR(bool gdprApplicability);
    }
}
