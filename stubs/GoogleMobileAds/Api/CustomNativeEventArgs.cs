// Stand-in for Google Mobile Ads' CustomNativeEventArgs: the event data of a loaded custom native
// ad, named by the first-commit IAdLoaderClient copy.
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
