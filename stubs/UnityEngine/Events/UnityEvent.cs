// Stand-in for Unity's UnityEngine.Events.UnityEvent (no arguments): code-added listeners, called in order.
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
            foreach (var d in Snapshot())
                ((UnityAction)d)();
        }
    }
}
