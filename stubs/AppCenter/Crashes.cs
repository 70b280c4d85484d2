// Stand-in for App Center's Microsoft.AppCenter.Unity.Crashes.Crashes: each call is written to the
// log.
using UnityEngine;

namespace Microsoft.AppCenter.Unity.Crashes
{
    public static class Crashes
    {
        public static void ReportUnhandledExceptions(bool enabled)
        {
            Debug.Log("AppCenter Crashes.ReportUnhandledExceptions " + enabled);
        }
    }
}
