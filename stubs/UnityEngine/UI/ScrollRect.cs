// Stand-in for Unity's UnityEngine.UI.ScrollRect: the content, the scroll directions and the
// vertical scroll position worked out from the rectangles of this object (the view) and of the
// content (an unrotated child): 0 shows the content's bottom edge, 1 its top edge. Nothing
// scrolls by itself.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;

        public RectTransform content { get { return m_Content; } }
        public bool horizontal { get { return m_Horizontal; } }
        public bool vertical { get { return m_Vertical; } }

        public float verticalNormalizedPosition
        {
            get
            {
                if (m_Content == null)
                    return 0f;
                float bottom, height;
                MeasureContent(out bottom, out height);
                var view = ((RectTransform)transform).rect;
                if (height <= view.height)
                    return view.yMin > bottom ? 1f : 0f;
                return (view.yMin - bottom) / (height - view.height);
            }
            set
            {
                if (m_Content == null)
                    return;
                float bottom, height;
                MeasureContent(out bottom, out height);
                var view = ((RectTransform)transform).rect;
                var position = m_Content.localPosition;
                position.y += view.yMin - value * (height - view.height) - bottom;
                m_Content.localPosition = position;
            }
        }

        // The content's bottom edge and height in this object's local space.
        private void MeasureContent(out float bottom, out float height)
        {
            float scale = m_Content.localScale.y;
            bottom = m_Content.localPosition.y + m_Content.rect.yMin * scale;
            height = m_Content.rect.height * scale;
        }
    }
}
