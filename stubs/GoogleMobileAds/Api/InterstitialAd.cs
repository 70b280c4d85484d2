// Stand-in for Google Mobile Ads' InterstitialAd: every load succeeds (OnAdLoaded on the next
// frame); a loaded ad that is shown is logged and closes on the next frame (OnAdClosed).
using System;
using Stubs;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        readonly string m_adUnitId;
        bool m_loaded;
        bool m_destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            m_adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            NextFrame.Post(() =>
            {
                if (m_destroyed) return;
                m_loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            if (!m_loaded || m_destroyed) return;
            m_loaded = false;
            Debug.Log("Interstitial ad shown: " + m_adUnitId);
            NextFrame.Post(() =>
            {
                if (!m_destroyed && OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            m_destroyed = true;
            m_loaded = false;
        }
    }
}
