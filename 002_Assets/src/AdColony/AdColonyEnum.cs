using System.Runtime.InteropServices;
namespace AdColony
{
    /** Zone type constants for AdColonyZone.Zonetype  */
    public enum AdZoneType
    {
        /** Refers to zones created in the AdColony dashboard as In-App Interstitials */
        AdColonyZoneTypeInterstitial,

        /** Refers to zones created in the AdColony dashboard as Banner */
        AdColonyZoneTypeBanner,

        /** Refers to zones created in the AdColony dashboard as Native Ad */
        AdColonyZoneTypeNative
    }

    /** Orientation constants */
    public enum AdOrientationType
    {
        /** Portrait video ads */
        AdColonyOrientationPortrait = 0 ,

        /** Landscape video ads */
        AdColonyOrientationLandscape = 1 ,

        /** Used for initial configration of AdColony, indicates that the app in question plays video ads in both portrait and landscape */
        AdColonyOrientationAll = 2
    }

    /**
         The different types of engagement actions (see below) in response to which AdColony in-app purchase engagement
         ads can be shown to users.
     */
    public enum AdsIAPEngagementType
    {
        /** When the user clicks the buy-button on a previously watched in-app purchase engagment ad (when video complete end screen is displayed) */
        AdColonyIAPEngagementEndCard,

        /** When the user clicks the buy-button on a previously watched in-app purchase engagment ad (when video is still playing) */
        AdColonyIAPEngagementOverlay
    }
}
