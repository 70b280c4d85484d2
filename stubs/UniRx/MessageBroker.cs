// Stand-in for UniRx's MessageBroker: in-process publish/subscribe by message type. Publish<T>
// calls the handlers subscribed through Receive<T>() at that moment.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public class MessageBroker
    {
        public static readonly MessageBroker Default = new MessageBroker();

        readonly Dictionary<Type, object> m_handlers = new Dictionary<Type, object>();

        public void Publish<T>(T message)
        {
            foreach (var handler in Handlers<T>().ToArray())
            {
                handler(message);
            }
        }

        public MessageStream<T> Receive<T>()
        {
            return new MessageStream<T>(Handlers<T>());
        }

        List<Action<T>> Handlers<T>()
        {
            object handlers;
            if (!m_handlers.TryGetValue(typeof(T), out handlers))
            {
                handlers = new List<Action<T>>();
                m_handlers.Add(typeof(T), handlers);
            }
            return (List<Action<T>>)handlers;
        }
    }
}
