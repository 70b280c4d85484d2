// Stand-in for the Google Mobile Ads MoPub mediation adapter's MoPub class: initializing an ad
// unit is logged.
using UnityEngine;

namespace GoogleMobileAds.Api.Mediation.MoPub
{
    public static class MoPub
    {
        public static void Initialize(string moPubAdUnitId)
        {
            Debug.Log("MoPub initialized: " + moPubAdUnitId);
        }
    }
}
