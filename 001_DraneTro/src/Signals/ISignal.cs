using System;

namespace DraneTro.Signals {
    /// <summary>
    /// A broadcast point; handlers with a lower priority run first.
    /// </summary>
    public interface ISignal {
        void Connect(Action<object[]> handler, int priority = 0);

        void ConnectOnce(Action<object[]> handler, int priority = 0);

        void Disconnect(Action<object[]> handler);
    }
}
