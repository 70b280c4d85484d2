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
                    Debug.LogError("Cannot make a transform the child of itself or of its children.");
                    return;
                }
            }
            var pos = position;
            var rot = rotation;
            var scale = lossyScale;
            var wasLive = gameObject.IsLive;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = m_parent == null ? Vector3.one : m_parent.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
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

        public IEnumerator GetEnumerator() { return ChildList.ToArray().GetEnumerator(); }

        public bool IsChildOf(Transform parent)
        {
            for (var t = this; t != null; t = t.m_parent)
                if (t == parent) return true;
            return false;
        }

        /// <summary>A child by name, or a descendant by a path of names separated by '/'.</summary>
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.ChildList)
                {
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void DetachChildren()
        {
            foreach (var c in ChildList.ToArray()) c.SetParent(null, true);
        }

        private IList<Transform> Siblings
        {
            get { return m_parent != null ? (IList<Transform>)m_parent.ChildList : SceneManager.RootTransforms(gameObject); }
        }

        public int GetSiblingIndex() { return Siblings.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            var list = Siblings;
            if (!list.Remove(this)) return;
            index = Math.Max(0, Math.Min(index, list.Count));
            list.Insert(index, this);
            SceneManager.StoreRootTransforms(gameObject, list);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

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
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = LocalPos + m_localRotation * Vector3.Scale(m_localScale, p);
            return m_parent == null ? local : m_parent.TransformPoint(local);
        }

        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = m_parent == null ? p : m_parent.InverseTransformPoint(p);
            return DivScale(Quaternion.Inverse(m_localRotation) * (q - LocalPos), m_localScale);
        }

        public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public Vector3 TransformVector(Vector3 v)
        {
            var local = m_localRotation * Vector3.Scale(m_localScale, v);
            return m_parent == null ? local : m_parent.TransformVector(local);
        }

        public Vector3 InverseTransformVector(Vector3 v)
        {
            var q = m_parent == null ? v : m_parent.InverseTransformVector(v);
            return DivScale(Quaternion.Inverse(m_localRotation) * q, m_localScale);
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = m_localRotation * q;
            else rotation = q * rotation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }

        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self) localRotation = m_localRotation * q;
            else rotation = q * rotation;
        }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = relativeTo == Space.World ? position + translation : position + TransformDirection(translation);
        }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

        public void Translate(Vector3 translation, Transform relativeTo)
        {
            position = relativeTo != null ? position + relativeTo.TransformDirection(translation) : position + translation;
        }

        private static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        private static Vector3 DivScale(Vector3 v, Vector3 s) { return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z)); }
    }
}

namespace UnityEngine
{
    public partial class Transform
    {
        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir, worldUp);
        }
    }
}
