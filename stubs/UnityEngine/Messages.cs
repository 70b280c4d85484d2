// Stand-in for Unity's message dispatch: finds engine messages (Awake, Update, OnTriggerEnter...) by name, private and inherited ones too.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private static readonly Dictionary<Type, Dictionary<(string, int), MethodInfo>> s_cache = new Dictionary<Type, Dictionary<(string, int), MethodInfo>>();

        /// <summary>The most derived instance method of that name taking argCount parameters, or null.</summary>
        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            Dictionary<(string, int), MethodInfo> byName;
            lock (s_cache)
            {
                if (!s_cache.TryGetValue(type, out byName)) s_cache[type] = byName = new Dictionary<(string, int), MethodInfo>();
                var key = (name, argCount);
                MethodInfo found;
                if (byName.TryGetValue(key, out found)) return found;
                for (var t = type; t != null && t != typeof(Object) && t != typeof(object) && found == null; t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                byName[key] = found;
                return found;
            }
        }

        /// <summary>Calls the message if the object has it; exceptions are logged like Unity does. Returns the method's result.</summary>
        internal static object Call(object target, string name)
        {
            var m = Find(target.GetType(), name, 0);
            return m == null ? null : Invoke(m, target, Array.Empty<object>());
        }

        /// <summary>Calls a one-argument message, falling back to a parameterless one.</summary>
        internal static void Call(object target, string name, object arg)
        {
            var m = Find(target.GetType(), name, 1);
            if (m != null) Invoke(m, target, new[] { arg });
            else Call(target, name);
        }

        /// <summary>SendMessage: the one-argument method when the value fits it, else the parameterless one, if the object has either.</summary>
        internal static void Send(object target, string name, object arg)
        {
            var m = Find(target.GetType(), name, 1);
            if (m != null && (arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
            {
                Invoke(m, target, new[] { arg });
                return;
            }
            m = Find(target.GetType(), name, 0);
            if (m != null) Invoke(m, target, Array.Empty<object>());
        }

        private static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}
