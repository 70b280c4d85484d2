// Stand-in for Klak.Wiring's serializable outlet event types (UnityEvents with a fixed argument).
using System;
using UnityEngine.Events;

namespace Klak.Wiring
{
    [Serializable]
    public class VoidEvent : UnityEvent
    {
    }

    [Serializable]
    public class BoolEvent : UnityEvent<bool>
    {
    }

    [Serializable]
    public class IntEvent : UnityEvent<int>
    {
    }
}
