// Stand-in part of UniRx's MessageBroker: the observers of one message type; disposing a
// subscription removes its observer.
using System;
using System.Collections.Generic;

namespace UniRx
{
    class MessageStream<T> : IObservable<T>
    {
        readonly List<IObserver<T>> m_observers = new List<IObserver<T>>();

        public IDisposable Subscribe(IObserver<T> observer)
        {
            m_observers.Add(observer);
            return new ActionDisposable(() => m_observers.Remove(observer));
        }

        public void Publish(T message)
        {
            foreach (var observer in m_observers.ToArray())
            {
                observer.OnNext(message);
            }
        }
    }
}
