// Stand-in for Google Mobile Ads' RewardBasedVideoAd (one per app): every load succeeds
// (OnAdLoaded on the next frame); a loaded ad that is shown is logged, watched to the end
// (OnAdRewarded on the next frame) and then closed (OnAdClosed on the frame after).
using System;
using Stubs;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        string m_adUnitId;
        bool m_loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            m_adUnitId = adUnitId;
            NextFrame.Post(() =>
            {
                m_loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            if (!m_loaded) return;
            m_loaded = false;
            Debug.Log("Rewarded ad shown: " + m_adUnitId);
            NextFrame.Post(() =>
            {
                if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
                NextFrame.Post(() =>
                {
                    if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
                });
            });
        }
    }
}
