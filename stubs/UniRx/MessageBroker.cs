// Stand-in for UniRx's MessageBroker: in-process publish/subscribe by message type. Publish<T>
// reaches the subscribers of Receive<T>() that exist when it is called.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public class MessageBroker
    {
        public static readonly MessageBroker Default = new MessageBroker();

        readonly Dictionary<Type, object> m_streams = new Dictionary<Type, object>();

        public void Publish<T>(T message)
        {
            object stream;
            if (m_streams.TryGetValue(typeof(T), out stream))
            {
                ((MessageStream<T>)stream).Publish(message);
            }
        }

        public IObservable<T> Receive<T>()
        {
            object stream;
            if (!m_streams.TryGetValue(typeof(T), out stream))
            {
                stream = new MessageStream<T>();
                m_streams.Add(typeof(T), stream);
            }
            return (MessageStream<T>)stream;
        }
    }
}
