// Stand-in for Unity's UnityEngine.GameObject: components, active state through parents, tags, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> ComponentList = new List<Component>();
        private Transform m_transform;
        private bool m_activeSelf = true;
        private string m_tag = "Untagged";
        /// <summary>True for prefab templates (and objects being built by Instantiate): not in a scene, no lifecycle.</summary>
        internal bool m_isAsset;
        /// <summary>The scene holding this object when it is a root.</summary>
        internal SceneData m_scene;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            SceneManager.AddRoot(this, SceneManager.ActiveSceneData);
        }

        /// <summary>An object outside any scene (prefab template or clone under construction).</summary>
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_isAsset = asset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            ComponentList.Add(m_transform);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return m_transform; } }

        public string tag
        {
            get { return m_tag; }
            // Any non-empty string is accepted as a tag here, and null or empty becomes
            // "Untagged"; Unity throws for a tag that is not defined in its tag list.
            set { m_tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool CompareTag(string tag) { return m_tag == tag; }

        public bool activeSelf { get { return m_activeSelf; } }

        /// <summary>Active itself and through all parents.</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf) return false;
                var p = m_transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        /// <summary>Active in a scene: the lifecycle runs only here.</summary>
        internal bool IsLive { get { return !transform.root.gameObject.m_isAsset && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed) return;
            var wasLive = IsLive;
            m_activeSelf = value;
            var nowLive = IsLive;
            if (wasLive && !nowLive) Lifecycle.Deactivate(this);
            else if (!wasLive && nowLive) Lifecycle.Activate(this);
        }

        internal void SetActiveRaw(bool value) { m_activeSelf = value; }

        internal void ReplaceTransform(Transform t)
        {
            ComponentList[ComponentList.IndexOf(m_transform)] = t;
            m_transform = t;
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_transform;
            if (componentType == typeof(RectTransform))
            {
                if (!(m_transform is RectTransform)) RectTransform.Upgrade(m_transform);
                return m_transform;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (!req.type.IsAbstract && GetComponent(req.type) == null) AddComponent(req.type);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            ComponentList.Add(c);
            Lifecycle.OnComponentAdded(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in ComponentList)
                if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            var c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)(object)c;
        }

        public Component[] GetComponents(Type type)
        {
            return ComponentList.Where(c => type.IsInstanceOfType(c) && !c.m_destroyed).ToArray();
        }

        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

        /// <summary>Self, then children depth first.</summary>
        private IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transform.ChildList.ToArray())
                foreach (var go in child.gameObject.Subtree(includeInactive))
                    yield return go;
        }

        internal IEnumerable<GameObject> SubtreeAll() { return Subtree(true); }

        /// <summary>The objects active in hierarchy under the given roots, each root's subtree depth first.</summary>
        internal static IEnumerable<GameObject> ActiveUnder(IEnumerable<GameObject> roots)
        {
            foreach (var root in roots)
                foreach (var go in root.Subtree(false))
                    yield return go;
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (var go in Subtree(includeInactive))
            {
                var c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var c = GetComponentInChildren(typeof(T), includeInactive);
            return c == null ? default(T) : (T)(object)c;
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Subtree(includeInactive).SelectMany(go => go.GetComponents(type)).ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        // ---- messages ----

        /// <summary>Calls the named method (with the value if it takes one) on every live MonoBehaviour of this object, disabled ones too; the host and tests send collision and trigger messages this way.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in ComponentList.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb != null && !mb.m_destroyed) Messages.Send(mb, methodName, value);
            }
        }

        // ---- find ----

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (var root in SceneManager.AllRoots())
                foreach (var go in root.Subtree(true))
                    yield return go;
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            // This stub compares the whole name only, unlike Unity, where a name containing '/' is
            // taken as a path through the hierarchy. A name such as "Root/Child" therefore matches
            // only an object whose own name is exactly that string.
            return AllSceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }
}
