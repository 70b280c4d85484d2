// Stand-in for Unity's Object.Instantiate: deep copy of a GameObject hierarchy, serialized fields copied, inner references re-pointed.
// The NotSerialized/Serializable metadata flags are what [NonSerialized] and [Serializable] set.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly object Skip = new object();
        private static readonly Dictionary<Type, FieldInfo[]> s_copyFields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("Instantiate: the original is null or destroyed.");
            var srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcGo == null)
            {
                var copy = original.CloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CloneTree(srcGo, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopySerializedFields(pair.Key, pair.Value, map);
            }
            root.name = srcGo.name + "(Clone)";

            if (parent != null)
            {
                root.transform.SetParentRaw(parent);
                if (position.HasValue)
                {
                    root.transform.position = position.Value;
                    root.transform.rotation = rotation.Value;
                }
                else if (worldSpace)
                {
                    root.transform.position = srcGo.transform.position;
                    root.transform.rotation = srcGo.transform.rotation;
                }
            }
            else
            {
                root.m_isAsset = false;
                SceneManager.AddRoot(root, SceneManager.ActiveSceneData);
                if (position.HasValue)
                {
                    root.transform.localPosition = position.Value;
                    root.transform.localRotation = rotation.Value;
                }
                else if (srcGo.transform.parent != null)
                {
                    root.transform.position = srcGo.transform.position;
                    root.transform.rotation = srcGo.transform.rotation;
                }
            }
            if (root.IsLive) Lifecycle.Activate(root);
            return original is Component ? map[original] : root;
        }

        /// <summary>Copies the object, its transform and its components (fresh instances), then its children; no lifecycle.</summary>
        private static GameObject CloneTree(GameObject src, GameObject parentClone, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true);
            go.SetActiveRaw(src.activeSelf);
            go.tag = src.tag;
            map[src] = go;

            var st = src.transform;
            var srcRect = st as RectTransform;
            if (srcRect != null) RectTransform.Upgrade(go.transform).CopyRectFrom(srcRect);
            else go.transform.m_localPosition = st.m_localPosition;
            go.transform.m_localRotation = st.m_localRotation;
            go.transform.m_localScale = st.m_localScale;
            map[st] = go.transform;

            if (parentClone != null) go.transform.SetParentRaw(parentClone.transform);

            foreach (var c in src.ComponentList)
            {
                if (c is Transform || c.m_destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_gameObject = go;
                go.ComponentList.Add(nc);
                var b = c as Behaviour;
                if (b != null) ((Behaviour)nc).m_enabled = b.m_enabled;
                map[c] = nc;
            }
            foreach (var child in st.ChildList) CloneTree(child.gameObject, go, map);
            return go;
        }

        /// <summary>Project types: Unity's serialized fields. Stand-in types: all their fields but events.</summary>
        private static FieldInfo[] FieldsToCopy(Type type)
        {
            lock (s_copyFields)
            {
                FieldInfo[] fields;
                if (s_copyFields.TryGetValue(type, out fields)) return fields;
                var list = new List<FieldInfo>();
                var unity = new HashSet<FieldInfo>(SerializedFields.Get(type));
                foreach (var f in SerializedFields.DeclaredFields(type))
                {
                    if (unity.Contains(f)) list.Add(f);
                    else if (f.DeclaringType.Assembly == SerializedFields.StubsAssembly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
                }
                s_copyFields[type] = fields = list.ToArray();
                return fields;
            }
        }

        internal static void CopySerializedFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in FieldsToCopy(src.GetType()))
            {
                var v = CloneValue(f.GetValue(src), map, 0);
                if (v != Skip) f.SetValue(dst, v);
            }
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null list, array or field of a serializable class stays null in the copy in this
            // stub, whereas Unity's serializer gives such a field an empty collection or a new
            // instance.
            if (value == null) return null;
            var o = value as Object;
            if (o != null)
            {
                Object mapped;
                return map != null && map.TryGetValue(o, out mapped) ? mapped : o;
            }
            var type = value.GetType();
            if (SerializedFields.IsPlain(type)) return value;
            if (depth > 10) return Skip;
            if ((type.IsArray || SerializedFields.IsListType(type)) && !SerializedFields.IsSerializableType(type)) return Skip;
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                var src = (Array)value;
                var copy = Array.CreateInstance(type.GetElementType(), src.Length);
                for (var i = 0; i < src.Length; i++)
                {
                    var v = CloneValue(src.GetValue(i), map, depth + 1);
                    copy.SetValue(v == Skip ? src.GetValue(i) : v, i);
                }
                return copy;
            }
            if (SerializedFields.IsListType(type))
            {
                var src = (IList)value;
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in src)
                {
                    var v = CloneValue(item, map, depth + 1);
                    copy.Add(v == Skip ? item : v);
                }
                return copy;
            }
            if (type.IsValueType)
            {
                if (!SerializedFields.IsSerializableCustom(type)) return value;
                foreach (var f in SerializedFields.Get(type))
                {
                    var v = CloneValue(f.GetValue(value), map, depth + 1);
                    if (v != Skip) f.SetValue(value, v);
                }
                return value;
            }
            if (!SerializedFields.IsSerializableCustom(type)) return Skip;
            var instance = New(type);
            foreach (var f in SerializedFields.Get(type))
            {
                var v = CloneValue(f.GetValue(value), map, depth + 1);
                if (v != Skip) f.SetValue(instance, v);
            }
            return instance;
        }

        /// <summary>A new instance running field initializers where a parameterless constructor exists.</summary>
        internal static object New(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
