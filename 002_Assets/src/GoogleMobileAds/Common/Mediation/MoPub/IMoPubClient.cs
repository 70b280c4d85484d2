namespace GoogleMobileAds.Common.Mediation.MoPub
{
    public interface IMoPubClient
    {
        /// <summary>
        /// Explicitly initializes the MoPub SDK with the given ad unit ID.
        /// </summary>
        /// <param name="moPubAdUnitID">MoPub ad unit ID used to initialize the SDK.</param>
        void Initialize(string moPubAdUnitID);

        /// <summary>
        /// Returns true if the MoPub SDK has been initialized, false otherwise.
        /// </summary>
        bool IsInitialized();
    }
}
