using UnityEngine;

namespace Assets.game.app
{
    /// <summary>
    /// The canvas that every resolved view goes under; while the ad banner shows, the content is
    /// lifted by the banner's height so the banner covers none of it.
    /// </summary>
    public class CanvasContentDriver : MonoBehaviour
    {
        [SerializeField] private float m_bannerHeight = 150f;

        public bool bannerVisible
        {
            set
            {
                var content = (RectTransform)transform;
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, value ? m_bannerHeight : 0f);
            }
        }
    }
}
