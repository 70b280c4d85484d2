using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// State of a mediation adapter.
    /// </summary>
    public enum AdapterState
    {
        /// <summary>
        /// The adapter is not ready, and will not be able to serve ad requests.
        /// </summary>
        NotReady,

        /// <summary>
        /// The adapter is ready and can serve ad requests.
        /// </summary>
        Ready
    }
}
