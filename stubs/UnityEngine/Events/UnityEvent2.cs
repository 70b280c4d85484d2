// Stand-in for Unity's UnityEngine.Events.UnityEvent<T0, T1>: code-added listeners, called in order.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract partial class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { AddDelegate(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { RemoveDelegate(call); }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (var d in Snapshot())
                ((UnityAction<T0, T1>)d)(arg0, arg1);
        }
    }
}
