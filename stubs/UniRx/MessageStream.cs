// Stand-in part of UniRx's MessageBroker: what Receive<T>() gives. Subscribe adds a handler of
// the message type until the returned disposable is disposed.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public class MessageStream<T>
    {
        readonly List<Action<T>> m_handlers;

        internal MessageStream(List<Action<T>> handlers)
        {
            m_handlers = handlers;
        }

        public IDisposable Subscribe(Action<T> onNext)
        {
            m_handlers.Add(onNext);
            return new ActionDisposable(() => m_handlers.Remove(onNext));
        }
    }
}
