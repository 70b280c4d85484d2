// Stand-in for Google Mobile Ads' BannerView: the banner loads at once and only remembers whether
// it is shown; showing and removing it are logged.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        readonly string m_adUnitId;
        readonly AdSize m_size;
        readonly AdPosition m_position;
        bool m_visible;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            m_adUnitId = adUnitId;
            m_size = size;
            m_position = position;
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            if (m_visible) return;
            m_visible = true;
            Debug.Log(string.Format("Banner shown: {0} {1} at {2}", m_adUnitId, m_size, m_position));
        }

        public void Hide()
        {
            m_visible = false;
        }

        public void Destroy()
        {
            if (m_visible) Debug.Log("Banner removed: " + m_adUnitId);
            m_visible = false;
        }
    }
}
