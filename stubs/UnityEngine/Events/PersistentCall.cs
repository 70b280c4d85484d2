// Stand-in for Unity's UnityEngine.Events.PersistentCall: a listener wired in a prefab (target object, its component type, a public method).
using System;
using System.Reflection;

namespace UnityEngine.Events
{
    [Serializable]
    internal sealed class PersistentCall
    {
        [SerializeField] private Object m_Target;
        [SerializeField] private string m_TargetAssemblyTypeName;
        [SerializeField] private string m_MethodName;

        /// <summary>Calls the method taking the event's arguments on the target's component of the named type; a destroyed target is skipped.</summary>
        internal void Invoke(Type[] types, object[] args)
        {
            var type = TypeIndex.Find(m_TargetAssemblyTypeName);
            var method = type == null ? null : type.GetMethod(m_MethodName, types);
            if (method == null)
            {
                Debug.LogError("UnityEvent: no method " + m_TargetAssemblyTypeName + "." + m_MethodName);
                return;
            }
            var go = m_Target as GameObject;
            var target = go != null && type != typeof(GameObject) ? go.GetComponent(type) : m_Target;
            if (target) method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
