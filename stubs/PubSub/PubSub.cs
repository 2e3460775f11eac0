// Stand-in for the PubSub NuGet package (PubSub.PubSubExtensions), written for this app: handlers per subscriber and type.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PubSub
{
    public static class PubSubExtensions
    {
        sealed class Handler
        {
            public object Subscriber;
            public Type Type;
            public Delegate Action;
        }

        static readonly object gate = new object();
        static readonly List<Handler> handlers = new List<Handler>();

        public static void Subscribe<T>(this object subscriber, Action<T> handler)
        {
            lock (gate)
                handlers.Add(new Handler { Subscriber = subscriber, Type = typeof(T), Action = handler });
        }

        public static void Unsubscribe<T>(this object subscriber)
        {
            lock (gate)
                handlers.RemoveAll(h => ReferenceEquals(h.Subscriber, subscriber) && h.Type == typeof(T));
        }

        public static void Publish<T>(this object sender)
        {
            Publish(sender, default(T));
        }

        public static void Publish<T>(this object sender, T data)
        {
            Handler[] snapshot;
            lock (gate)
                snapshot = handlers.Where(h => h.Type == typeof(T)).ToArray();

            foreach (var h in snapshot)
                ((Action<T>)h.Action)(data);
        }
    }
}
