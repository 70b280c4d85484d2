// Stand-in for Google Mobile Ads' AdFailedToLoadEventArgs: why an ad did not load.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; private set; }
    }
}
