namespace GoogleMobileAds.Api.Mediation.Vungle
{
    /// <summary>
    /// A client must update the consent status.
    /// </summary>
    public enum VungleConsent
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// Accepted.
        /// </summary>
        ACCEPTED,

        /// <summary>
        /// Denied.
        /// </summary>
        DENIED,
    }
}
