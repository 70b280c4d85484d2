using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAdsMediationTestSuite.Common
{
    /// <summary>
    /// AdRequest has only a setter, so callers cannot read back the request they passed.
    /// </summary>
    public interface IMediationTestClient
    {
        event EventHandler<EventArgs> OnMediationTestSuiteDismissed;

        // Gets or sets the ad request to pass to the Mediation Test Suite when launched.
        AdRequest AdRequest { set; }

        // Shows the Mediation Test Suite.
        void Show(string appId);
    }
}
