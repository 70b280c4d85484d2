// Stand-in for Unity's UnityEngine.Events.UnityEvent<T0>: persistent listeners, then code-added ones, called in order.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract partial class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddDelegate(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new[] { typeof(T0) }, arg0);
            foreach (var d in Snapshot())
                ((UnityAction<T0>)d)(arg0);
        }
    }
}
