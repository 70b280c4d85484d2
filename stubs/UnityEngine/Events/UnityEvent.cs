// Stand-in for Unity's UnityEngine.Events.UnityEvent (no arguments): persistent listeners, then code-added ones, called in order.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public partial class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddDelegate(call); }
        public void RemoveListener(UnityAction call) { RemoveDelegate(call); }

        public void Invoke()
        {
            InvokePersistent(Type.EmptyTypes);
            foreach (var d in Snapshot())
                ((UnityAction)d)();
        }
    }
}
