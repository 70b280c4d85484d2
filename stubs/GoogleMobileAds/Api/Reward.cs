// Stand-in for Google Mobile Ads' Reward: the event data of a rewarded ad watched to the end.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
    }
}
