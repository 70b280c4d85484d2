// Stand-in for Unity's serialized-data reader (JsonUtility and Resources assets) on Newtonsoft's JSON tokens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine.Serialization;

namespace UnityEngine
{
    internal static class SerialJson
    {
        /// <summary>Where object references in asset files are resolved.</summary>
        internal sealed class Context
        {
            /// <summary>The prefab object whose component is being read: inline objects and blanks become its children.</summary>
            internal GameObject owner;
            /// <summary>True while reading prefab components: left-out references get blanks.</summary>
            internal bool prefab;
            /// <summary>Component types on the current blank chain, so recursion stops where a type repeats.</summary>
            internal List<Type> chain = new List<Type>();
        }

        // ---- read ----

        internal static void Populate(object target, JObject json, Context ctx)
        {
            var type = target.GetType();
            var used = new HashSet<string>();
            foreach (var f in SerializedFields.Get(type))
            {
                JToken tok;
                var key = KeyFor(f, json);
                if (key == null)
                {
                    // Unity leaves a reference field null when a prefab does not set it; reading a
                    // prefab here fills such fields of project components instead (see FillBlank),
                    // so code that checks them for null finds an object.
                    if (ctx != null && ctx.prefab && target is Component) FillBlank(target, f, ctx);
                    continue;
                }
                used.Add(key);
                tok = json[key];
                if (ctx != null && ctx.prefab && Resources.DeferLocalRef(target, f, tok)) continue;
                f.SetValue(target, ReadValue(tok, f.FieldType, f.GetValue(target), ctx, f.Name));
            }
            if (type.Assembly != SerializedFields.StubsAssembly && !(target is Object && IsStubObject(type))) return;
            foreach (var p in json.Properties())
            {
                if (used.Contains(p.Name) || p.Name.StartsWith("$")) continue;
                var prop = type.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public);
                if (prop == null || !prop.CanWrite || prop.GetIndexParameters().Length != 0) continue;
                try
                {
                    prop.SetValue(target, ReadValue(p.Value, prop.PropertyType, prop.CanRead ? prop.GetValue(target) : null, ctx, p.Name));
                }
                catch (Exception e)
                {
                    Debug.LogWarning("Cannot set " + type.Name + "." + p.Name + ": " + e.Message);
                }
            }
        }

        private static bool IsStubObject(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.Assembly == SerializedFields.StubsAssembly && !SerializedFields.IsFrameworkBase(t)) return true;
            return false;
        }

        private static string KeyFor(FieldInfo f, JObject json)
        {
            if (json[f.Name] != null) return f.Name;
            foreach (FormerlySerializedAsAttribute a in f.GetCustomAttributes(typeof(FormerlySerializedAsAttribute), false))
                if (json[a.oldName] != null) return a.oldName;
            return null;
        }

        internal static object ReadValue(JToken tok, Type type, object existing, Context ctx, string name)
        {
            if (tok == null || tok.Type == JTokenType.Null)
                return type.IsValueType ? (existing ?? Activator.CreateInstance(type)) : null;
            if (type == typeof(string)) return tok.Type == JTokenType.String ? (string)tok : tok.ToString();
            if (type.IsEnum)
            {
                if (tok.Type == JTokenType.String) return Enum.Parse(type, (string)tok, true);
                return Enum.ToObject(type, Convert.ToInt64(((JValue)tok).Value, CultureInfo.InvariantCulture));
            }
            if (type.IsPrimitive) return Convert.ChangeType(((JValue)tok).Value, type, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(type)) return ReadObjectRef(tok, type, ctx, name);
            if (type.IsArray || SerializedFields.IsListType(type))
            {
                var elem = SerializedFields.ElementType(type);
                var items = tok as JArray ?? new JArray();
                var values = items.Select((item, i) => ReadValue(item, elem, null, ctx, name + i)).ToArray();
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(elem, values.Length);
                    for (var i = 0; i < values.Length; i++) array.SetValue(values[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var v in values) list.Add(v);
                return list;
            }
            var obj = tok as JObject;
            if (obj == null) return existing;
            var instance = existing ?? Cloner.New(type);
            Populate(instance, obj, ctx);
            return instance;
        }

        /// <summary>A path string loads another asset; an object with "components" builds an object in place.</summary>
        private static object ReadObjectRef(JToken tok, Type type, Context ctx, string name)
        {
            // JsonUtility writes an object reference as {"instanceID": n}; such an object has
            // neither components nor children, so it reads as null here.
            if (tok.Type == JTokenType.String) return Resources.Load((string)tok, type);
            var obj = tok as JObject;
            if (obj == null || (obj["components"] == null && obj["children"] == null)) return null;
            var go = Resources.BuildGameObject(obj, ctx != null ? ctx.owner : null, name);
            if (type.IsAssignableFrom(typeof(GameObject))) return go;
            return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
        }

        /// <summary>A left-out reference field of a project component gets a new child named after the field (stand-in components' own fields stay empty).</summary>
        private static void FillBlank(object target, FieldInfo f, Context ctx)
        {
            var type = f.FieldType;
            if (f.DeclaringType.Assembly == SerializedFields.StubsAssembly) return;
            if (f.GetValue(target) != null || type.IsAbstract || type.IsArray || SerializedFields.IsListType(type)) return;
            var holder = ((Component)target).gameObject;
            if (type == typeof(GameObject))
            {
                f.SetValue(target, Resources.BuildGameObject(new JObject(), holder, f.Name));
                return;
            }
            if (!typeof(Component).IsAssignableFrom(type) || ctx.chain.Contains(type)) return;
            var child = Resources.BuildGameObject(new JObject(), holder, f.Name);
            var c = type == typeof(Transform) ? child.transform : child.AddComponent(type);
            f.SetValue(target, c);
            if (c is Transform) return;
            var inner = new Context { owner = child, prefab = true, chain = new List<Type>(ctx.chain) { type } };
            Populate(c, new JObject(), inner);
        }
    }
}
