// Stand-in for Unity's UnityEngine.ScriptableObject: data objects outside scenes; Awake and OnEnable on creation.
using System;

namespace UnityEngine
{
    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = CreateBare(type);
            so.Enable();
            return so;
        }

        /// <summary>An instance with no messages sent yet (the asset loader fills it first).</summary>
        internal static ScriptableObject CreateBare(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Lifecycle.AddLoose(so);
            return so;
        }

        internal void Enable()
        {
            Messages.Call(this, "Awake");
            if (!m_destroyed) Messages.Call(this, "OnEnable");
        }

        /// <summary>Instantiate copies the serialized fields into a new instance.</summary>
        internal override Object CloneObject()
        {
            var copy = CreateBare(GetType());
            Cloner.CopySerializedFields(this, copy, null);
            copy.name = name;
            copy.Enable();
            return copy;
        }
    }
}
