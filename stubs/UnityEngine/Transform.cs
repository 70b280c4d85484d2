// Stand-in for Unity's UnityEngine.Transform: hierarchy, sibling order, local and world position/rotation/scale.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public partial class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> ChildList = new List<Transform>();
        internal Vector3 m_localPosition = Vector3.zero;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;
        private bool m_hasChanged = true;

        internal Transform() { }

        /// <summary>The local position; RectTransform derives it from its anchors.</summary>
        internal virtual Vector3 LocalPos
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent) return;
            for (var t = p; t != null; t = t.m_parent)
            {
                if (t == this)
                {
                    Debug.LogError("SetParent: " + name + " cannot go under itself or its own child.");
                    return;
                }
            }
            var wasLive = gameObject.IsLive;
            if (worldPositionStays)
            {
                var pos = position;
                var rot = rotation;
                var scale = lossyScale;
                SetParentRaw(p);
                position = pos;
                rotation = rot;
                var ps = m_parent == null ? Vector3.one : m_parent.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            else
            {
                SetParentRaw(p);
            }
            MarkChanged();
            var nowLive = gameObject.IsLive;
            if (wasLive && !nowLive) Lifecycle.Deactivate(gameObject);
            else if (!wasLive && nowLive) Lifecycle.Activate(gameObject);
        }

        /// <summary>Moves this transform under p (or to its scene's roots) with no callbacks and no pose change.</summary>
        internal void SetParentRaw(Transform p)
        {
            var oldRoot = root.gameObject;
            var scene = oldRoot.m_scene;
            var wasAsset = oldRoot.m_isAsset;
            if (m_parent != null) m_parent.ChildList.Remove(this);
            else SceneManager.RemoveRoot(gameObject);
            m_parent = p;
            if (p != null)
            {
                p.ChildList.Add(this);
                gameObject.m_isAsset = false;
            }
            else if (wasAsset)
            {
                gameObject.m_isAsset = true;
            }
            else
            {
                SceneManager.AddRoot(gameObject, scene ?? SceneManager.ActiveSceneData);
            }
        }

        public Transform root
        {
            get
            {
                var t = this;
                while (t.m_parent != null) t = t.m_parent;
                return t;
            }
        }

        public int childCount { get { return ChildList.Count; } }

        public Transform GetChild(int index) { return ChildList[index]; }

        /// <summary>
        /// This iterates a copy, so children moved or destroyed during a foreach are still visited;
        /// Unity walks the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return ChildList.ToArray().GetEnumerator(); }

        /// <summary>Moves this transform to the end of its parent's children (or of its scene's roots).</summary>
        public void SetAsLastSibling()
        {
            if (m_parent != null)
            {
                m_parent.ChildList.Remove(this);
                m_parent.ChildList.Add(this);
            }
            else if (gameObject.m_scene != null)
            {
                gameObject.m_scene.roots.Remove(gameObject);
                gameObject.m_scene.roots.Add(gameObject);
            }
        }

        // ---- pose ----

        public bool hasChanged
        {
            get { return m_hasChanged; }
            set { m_hasChanged = value; }
        }

        internal void MarkChanged()
        {
            m_hasChanged = true;
            foreach (var c in ChildList) c.MarkChanged();
        }

        public Vector3 localPosition
        {
            get { return LocalPos; }
            set { LocalPos = value; MarkChanged(); }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; MarkChanged(); }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; MarkChanged(); }
        }

        public Vector3 position
        {
            get { return m_parent == null ? LocalPos : m_parent.TransformPoint(LocalPos); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = LocalPos + m_localRotation * Vector3.Scale(m_localScale, p);
            return m_parent == null ? local : m_parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = m_parent == null ? p : m_parent.InverseTransformPoint(p);
            return DivScale(Quaternion.Inverse(m_localRotation) * (q - LocalPos), m_localScale);
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Rotate(Vector3 eulers) { localRotation = m_localRotation * Quaternion.Euler(eulers); }

        public void Rotate(Vector3 axis, float angle) { localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis); }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = relativeTo == Space.World ? position + translation : position + TransformDirection(translation);
        }

        private static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        private static Vector3 DivScale(Vector3 v, Vector3 s) { return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z)); }
    }
}

