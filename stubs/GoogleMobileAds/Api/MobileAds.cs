// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.MobileAds: initializing is logged.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("MobileAds initialized: " + appId);
        }
    }
}
