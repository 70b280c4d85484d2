// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.MobileAds: initializing only records the
// app id and logs it.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string AppId { get; private set; }

        public static void Initialize(string appId)
        {
            AppId = appId;
            Debug.Log("MobileAds initialized: " + appId);
        }
    }
}
