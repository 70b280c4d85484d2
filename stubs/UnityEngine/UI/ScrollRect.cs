// Stand-in for Unity's UnityEngine.UI.ScrollRect: content and viewport with the normalized scroll
// position worked out from their rectangles (content taken as a child of the viewport, unrotated):
// 0 shows the content's bottom/left edge, 1 its top/right edge. Nothing scrolls by itself.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class ScrollRect : UIBehaviour
    {
        public enum MovementType { Unrestricted = 0, Elastic = 1, Clamped = 2 }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] private float m_Elasticity = 0.1f;
        [SerializeField] private bool m_Inertia = true;
        [SerializeField] private float m_DecelerationRate = 0.135f;
        [SerializeField] private float m_ScrollSensitivity = 1f;
        [SerializeField] private Scrollbar m_HorizontalScrollbar;
        [SerializeField] private Scrollbar m_VerticalScrollbar;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        private Vector2 m_Velocity;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
        public float elasticity { get { return m_Elasticity; } set { m_Elasticity = value; } }
        public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }
        public float decelerationRate { get { return m_DecelerationRate; } set { m_DecelerationRate = value; } }
        public float scrollSensitivity { get { return m_ScrollSensitivity; } set { m_ScrollSensitivity = value; } }
        public Scrollbar horizontalScrollbar { get { return m_HorizontalScrollbar; } set { m_HorizontalScrollbar = value; } }
        public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } set { m_VerticalScrollbar = value; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

        public void StopMovement()
        {
            m_Velocity = Vector2.zero;
        }

        protected RectTransform viewRect
        {
            get { return m_Viewport != null ? m_Viewport : (RectTransform)transform; }
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                SetNormalizedPosition(value.x, 0);
                SetNormalizedPosition(value.y, 1);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return GetNormalizedPosition(0); }
            set { SetNormalizedPosition(value, 0); }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalizedPosition(1); }
            set { SetNormalizedPosition(value, 1); }
        }

        // Content's min edge and size along the axis, in the viewport's local space.
        private void ContentBounds(int axis, out float min, out float size)
        {
            var r = m_Content.rect;
            float scale = m_Content.localScale[axis];
            float offset = m_Content.localPosition[axis];
            if (m_Content.parent != viewRect)
                offset = viewRect.InverseTransformPoint(m_Content.position)[axis];
            min = offset + (axis == 0 ? r.xMin : r.yMin) * scale;
            size = (axis == 0 ? r.width : r.height) * scale;
        }

        private float GetNormalizedPosition(int axis)
        {
            if (m_Content == null)
                return 0f;
            float contentMin, contentSize;
            ContentBounds(axis, out contentMin, out contentSize);
            var view = viewRect.rect;
            float viewMin = axis == 0 ? view.xMin : view.yMin;
            float viewSize = axis == 0 ? view.width : view.height;
            if (contentSize - viewSize <= 0.0001f)
                return viewMin > contentMin ? 1f : 0f;
            return (viewMin - contentMin) / (contentSize - viewSize);
        }

        private void SetNormalizedPosition(float value, int axis)
        {
            if (m_Content == null)
                return;
            float contentMin, contentSize;
            ContentBounds(axis, out contentMin, out contentSize);
            var view = viewRect.rect;
            float viewMin = axis == 0 ? view.xMin : view.yMin;
            float viewSize = axis == 0 ? view.width : view.height;
            float offset = viewMin - value * (contentSize - viewSize) - contentMin;
            if (Mathf.Abs(offset) <= 0.01f)
                return;
            var local = m_Content.localPosition;
            local[axis] += offset;
            m_Content.localPosition = local;
            m_Velocity[axis] = 0f;
            m_OnValueChanged.Invoke(normalizedPosition);
        }
    }
}
