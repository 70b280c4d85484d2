// Stand-in for Unity's UnityEngine.GameObject: components, active state through parents, tags, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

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

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            ComponentList.Add(m_transform);
            SceneManager.AddRoot(this, SceneManager.ActiveSceneData);
            if (components != null)
                foreach (var t in components) AddComponent(t);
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

        public int layer { get; set; }

        public bool isStatic { get; set; }

        public string tag
        {
            get { return m_tag; }
            set { m_tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool CompareTag(string tag) { return m_tag == tag; }

        public Scene scene
        {
            get
            {
                var root = transform.root.gameObject;
                return root.m_scene != null ? new Scene(root.m_scene) : default(Scene);
            }
        }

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
            {
                foreach (var r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (r != null && !r.IsAbstract && GetComponent(r) == null) AddComponent(r);
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(c);
            return c;
        }

        internal void AttachComponent(Component c)
        {
            c.m_gameObject = this;
            ComponentList.Add(c);
            Lifecycle.OnComponentAdded(c);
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

        public Component GetComponent(string type)
        {
            foreach (var c in ComponentList)
                if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            return ComponentList.Where(c => type.IsInstanceOfType(c) && !c.m_destroyed).ToArray();
        }

        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        /// <summary>Self, then children depth first.</summary>
        private IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !ActiveChain) yield break;
            yield return this;
            foreach (var child in transform.ChildList.ToArray())
                foreach (var go in child.gameObject.Subtree(includeInactive))
                    yield return go;
        }

        /// <summary>Active through parents, prefab templates included.</summary>
        private bool ActiveChain
        {
            get
            {
                if (m_destroyed || !m_activeSelf) return false;
                var p = m_transform.parent;
                return p == null || p.gameObject.ActiveChain;
            }
        }

        internal IEnumerable<GameObject> SubtreeAll() { return Subtree(true); }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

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

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public Component GetComponentInParent(Type type)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInParent<T>()
        {
            var c = GetComponentInParent(typeof(T));
            return c == null ? default(T) : (T)(object)c;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            for (var t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) result.AddRange(t.gameObject.GetComponents<T>());
            return result.ToArray();
        }

        // ---- messages ----

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        /// <summary>Calls the named method on every MonoBehaviour of this object (disabled ones too).</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            var received = false;
            foreach (var c in ComponentList.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.m_destroyed) continue;
                if (Messages.Send(mb, methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            foreach (var go in Subtree(false).ToArray())
                go.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        // ---- find ----

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (var root in SceneManager.AllRoots())
                foreach (var go in root.Subtree(true))
                    yield return go;
        }

        /// <summary>An active object by name, or by path from a root when the name holds '/'.</summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                var path = name.TrimStart('/');
                var first = path.Split('/')[0];
                var rest = path.Length > first.Length ? path.Substring(first.Length + 1) : "";
                foreach (var root in SceneManager.AllRoots())
                {
                    if (root.name != first) continue;
                    var t = rest.Length == 0 ? root.transform : root.transform.Find(rest);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return AllSceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return AllSceneObjects().FirstOrDefault(go => go.m_tag == tag && go.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return AllSceneObjects().Where(go => go.m_tag == tag && go.activeInHierarchy).ToArray();
        }
    }
}
