// Stand-in for Unity's serialization rules: which fields Unity serializes (public or [SerializeField], serializable types), and type lookup by name.
// The NotSerialized/Serializable metadata flags are what [NonSerialized] and [Serializable] set.
#pragma warning disable SYSLIB0050
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_cache = new Dictionary<Type, FieldInfo[]>();
        internal static readonly Assembly StubsAssembly = typeof(Object).Assembly;

        /// <summary>Base types whose bookkeeping is never serialized.</summary>
        internal static bool IsFrameworkBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component)
                || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
        }

        /// <summary>Fields by Unity's rules, base class fields first.</summary>
        internal static FieldInfo[] Get(Type type)
        {
            lock (s_cache)
            {
                FieldInfo[] fields;
                if (s_cache.TryGetValue(type, out fields)) return fields;
                fields = DeclaredFields(type).Where(IsSerialized).ToArray();
                s_cache[type] = fields;
                return fields;
            }
        }

        /// <summary>The instance fields each class of the chain declares, base class fields first, framework bases left out.</summary>
        internal static IEnumerable<FieldInfo> DeclaredFields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; !IsFrameworkBase(t); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return IsSerializableType(f.FieldType);
        }

        internal static bool IsListType(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        internal static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }

        internal static bool IsSerializableType(Type t)
        {
            if ((t.IsArray && t.GetArrayRank() == 1) || IsListType(t))
            {
                var e = ElementType(t);
                return !e.IsArray && !IsListType(e) && IsSerializableType(e);
            }
            return IsPlain(t) || typeof(Object).IsAssignableFrom(t) || IsSerializableCustom(t);
        }

        internal static bool IsPlain(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string); }

        /// <summary>A [Serializable] class or struct of the project, or a Unity value type.</summary>
        internal static bool IsSerializableCustom(Type t)
        {
            if (t.IsAbstract || t.IsInterface || t.IsArray || t.IsPointer || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsGenericType || t.IsGenericTypeDefinition) return false;
            if (typeof(Object).IsAssignableFrom(t) || IsPlain(t)) return false;
            var ns = t.Namespace ?? "";
            if (ns == "System" || ns.StartsWith("System.")) return false;
            if (t.IsValueType && t.Assembly == StubsAssembly) return true;
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }
    }

    /// <summary>Finds a type by full name (or by short name) in every loaded assembly.</summary>
    internal static class TypeIndex
    {
        private static readonly Dictionary<string, Type> s_cache = new Dictionary<string, Type>();

        internal static Type Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (s_cache)
            {
                Type found;
                if (s_cache.TryGetValue(name, out found)) return found;
                var types = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(TypesOf).ToArray();
                found = types.FirstOrDefault(t => t.FullName == name)
                    ?? types.FirstOrDefault(t => t.FullName != null && t.FullName.Replace('+', '.') == name)
                    ?? types.FirstOrDefault(t => t.Name == name);
                s_cache[name] = found;
                return found;
            }
        }

        /// <summary>The assembly's types; those that cannot load are left out.</summary>
        internal static IEnumerable<Type> TypesOf(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }
}
