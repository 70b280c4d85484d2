// Stand-in for Unity's UnityEngine.Events.UnityEvent<T0>: code-added listeners, called in order.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract partial class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddDelegate(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var d in Snapshot())
                ((UnityAction<T0>)d)(arg0);
        }
    }
}
