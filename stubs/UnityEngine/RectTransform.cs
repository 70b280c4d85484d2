// Stand-in for Unity's UnityEngine.RectTransform: anchors, pivot and size; the rect follows the parent's rect.
using System;

namespace UnityEngine
{
    public partial class RectTransform : Transform
    {
        private Vector2 m_anchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 m_anchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 m_anchoredPosition = Vector2.zero;
        private Vector2 m_sizeDelta = new Vector2(100f, 100f);
        private Vector2 m_pivot = new Vector2(0.5f, 0.5f);
        private float m_z;

        internal RectTransform() { }

        /// <summary>Puts a RectTransform in place of the object's plain Transform, keeping hierarchy and pose.</summary>
        internal static RectTransform Upgrade(Transform old)
        {
            var go = old.gameObject;
            var rt = new RectTransform();
            rt.m_gameObject = go;
            rt.m_parent = old.m_parent;
            if (old.m_parent != null)
            {
                var siblings = old.m_parent.ChildList;
                siblings[siblings.IndexOf(old)] = rt;
            }
            foreach (var c in old.ChildList)
            {
                c.m_parent = rt;
                rt.ChildList.Add(c);
            }
            rt.m_localRotation = old.m_localRotation;
            rt.m_localScale = old.m_localScale;
            go.ReplaceTransform(rt);
            rt.LocalPos = old.m_localPosition;
            old.m_destroyed = true;
            return rt;
        }

        /// <summary>The Canvas of a root screen-space canvas, which is sized and centred on the screen as Unity drives it; else null.</summary>
        private Canvas ScreenCanvas
        {
            get
            {
                if (m_parent is RectTransform || gameObject == null) return null;
                var canvas = gameObject.GetComponent<Canvas>();
                return canvas != null && canvas.renderMode != RenderMode.WorldSpace ? canvas : null;
            }
        }

        private static Vector2 ScreenCanvasSize(Canvas canvas)
        {
            var scale = canvas.scaleFactor;
            if (scale <= 0f) scale = 1f;
            return new Vector2(Screen.width / scale, Screen.height / scale);
        }

        private Vector2 ParentSize
        {
            get
            {
                var p = m_parent as RectTransform;
                return p == null ? Vector2.zero : p.rect.size;
            }
        }

        /// <summary>The point in the parent's space that anchoredPosition is measured from.</summary>
        private Vector2 AnchorReference
        {
            get
            {
                var p = m_parent as RectTransform;
                if (p == null) return Vector2.zero;
                var pr = p.rect;
                return new Vector2(
                    pr.xMin + pr.width * (m_anchorMin.x + (m_anchorMax.x - m_anchorMin.x) * m_pivot.x),
                    pr.yMin + pr.height * (m_anchorMin.y + (m_anchorMax.y - m_anchorMin.y) * m_pivot.y));
            }
        }

        internal override Vector3 LocalPos
        {
            get
            {
                // Every root canvas that is not world-space reports the screen's centre in pixels
                // here, whatever its render mode; in Unity a Screen Space - Camera canvas with a
                // camera assigned is instead placed in front of that camera at its plane distance.
                if (ScreenCanvas != null) return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
                var r = AnchorReference;
                return new Vector3(r.x + m_anchoredPosition.x, r.y + m_anchoredPosition.y, m_z);
            }
            set
            {
                var r = AnchorReference;
                m_anchoredPosition = new Vector2(value.x - r.x, value.y - r.y);
                m_z = value.z;
            }
        }

        public Vector2 anchoredPosition
        {
            get { return m_anchoredPosition; }
            set { m_anchoredPosition = value; MarkChanged(); }
        }

        public Vector2 sizeDelta
        {
            get
            {
                var canvas = ScreenCanvas;
                return canvas != null ? ScreenCanvasSize(canvas) : m_sizeDelta;
            }
            set { m_sizeDelta = value; MarkChanged(); }
        }

        public Vector2 anchorMin
        {
            get { return m_anchorMin; }
            set { m_anchorMin = value; MarkChanged(); }
        }

        public Vector2 anchorMax
        {
            get { return m_anchorMax; }
            set { m_anchorMax = value; MarkChanged(); }
        }

        public Vector2 pivot
        {
            get { return m_pivot; }
            set { m_pivot = value; MarkChanged(); }
        }

        /// <summary>Local rectangle: size is sizeDelta plus the parent's size times the anchor spread, placed by the pivot.</summary>
        public Rect rect
        {
            get
            {
                var ps = ParentSize;
                var sd = sizeDelta;
                var w = sd.x + ps.x * (m_anchorMax.x - m_anchorMin.x);
                var h = sd.y + ps.y * (m_anchorMax.y - m_anchorMin.y);
                return new Rect(-m_pivot.x * w, -m_pivot.y * h, w, h);
            }
        }

        internal void CopyRectFrom(RectTransform o)
        {
            m_anchorMin = o.m_anchorMin;
            m_anchorMax = o.m_anchorMax;
            m_anchoredPosition = o.m_anchoredPosition;
            m_sizeDelta = o.m_sizeDelta;
            m_pivot = o.m_pivot;
            m_z = o.m_z;
        }
    }
}
