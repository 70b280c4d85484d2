// Stand-in for Unity's UnityEngine.Object: names, destroyed-equals-null, Destroy/Instantiate/Find.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// HideAndDontSave has the value 1 in this stub, unlike Unity, where it is the combination of
    /// several flags and equals 61.
    /// </summary>
    public enum HideFlags { None, HideAndDontSave }

    public partial class Object
    {
        private string m_name;
        internal bool m_destroyed;

        public virtual string name
        {
            get { return m_name ?? ""; }
            set { m_name = value; }
        }

        public HideFlags hideFlags { get; set; }

        /// <summary>
        /// The hash is the runtime identity hash of the instance in this stub, unlike Unity, which
        /// returns the object's instance ID.
        /// </summary>
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override bool Equals(object other)
        {
            if (!ReferenceEquals(other, null) && !(other is Object)) return false;
            return Same(this, (Object)other);
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }

        /// <summary>Destroyed objects count as null: two of them, or one and null, are equal.</summary>
        private static bool Same(Object a, Object b)
        {
            if (!IsAlive(a) || !IsAlive(b)) return IsAlive(a) == IsAlive(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object x, Object y) { return Same(x, y); }
        public static bool operator !=(Object x, Object y) { return !Same(x, y); }
        public static implicit operator bool(Object exists) { return IsAlive(exists); }

        // ---- destroy ----

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            Lifecycle.ScheduleDestroy(obj, Time.time + Math.Max(0f, t));
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsAlive(obj)) return;
            Lifecycle.DestroyNow(obj);
        }

        /// <summary>Called by the lifecycle when this object is destroyed (after OnDestroy).</summary>
        internal virtual void DestroyCore() { m_destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (!IsAlive(go)) return;
            var root = go.transform.root.gameObject;
            SceneManagement.SceneManager.MoveToDontDestroy(root);
        }

        // ---- instantiate ----

        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Cloner.Instantiate(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Instantiate(original, parent, instantiateInWorldSpace, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, null, true, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Instantiate(original, parent, true, position, rotation); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

        /// <summary>Copy for non-GameObject objects; ScriptableObject overrides it with a serialized-field copy.</summary>
        internal virtual Object CloneObject()
        {
            var copy = (Object)MemberwiseClone();
            copy.m_destroyed = false;
            return copy;
        }

        // ---- find ----

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        /// <summary>The components of that type on the active objects of the loaded scenes.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.ActiveUnder(SceneManagement.SceneManager.AllRoots()).SelectMany(go => go.ComponentList).OfType<T>().ToArray();
        }
    }
}
