// Stand-in for the Google Mobile Ads Mediation Test Suite: there is no suite screen here, so
// showing it is logged.
using UnityEngine;

namespace GoogleMobileAdsMediationTestSuite.Api
{
    public static class MediationTestSuite
    {
        public static void Show(string appId)
        {
            Debug.Log("Mediation Test Suite shown: " + appId);
        }
    }
}
