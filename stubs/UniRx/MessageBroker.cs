// Stand-in for UniRx's MessageBroker: in-process subscriptions by message type through Receive<T>();
// Publish<T> calls the handlers of that type (nothing in the game publishes; the timeline messages
// come from scenes that are not written here).
using System;
using System.Collections.Generic;

namespace UniRx
{
    public class MessageBroker
    {
        public static readonly MessageBroker Default = new MessageBroker();

        readonly Dictionary<Type, object> m_handlers = new Dictionary<Type, object>();

        public MessageStream<T> Receive<T>()
        {
            return new MessageStream<T>(Handlers<T>());
        }

        public void Publish<T>(T message)
        {
            foreach (var handler in Handlers<T>().ToArray()) handler(message);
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
