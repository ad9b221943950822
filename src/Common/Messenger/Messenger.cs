using System;
using System.Collections.Generic;

namespace Common.Messenger
{
    /// <summary>
    /// Events by name: a listener is added for an event with the callback type of its arguments,
    /// and a broadcast with those arguments calls every listener of that event. One event has one
    /// signature; adding, removing or broadcasting with another is an error. The generic forms
    /// below carry one to six arguments.
    /// </summary>
    public static class Messenger
    {
        /// <summary>Whether a broadcast that no one listens to is an error.</summary>
        public static MessengerMode Mode = MessengerMode.DONT_REQUIRE_LISTENER;

        internal static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

        public static void AddListener(string eventType, Callback handler)
        {
            eventTable[eventType] = Delegate.Combine(OnListenerAdding(eventType, handler), handler);
        }

        public static void RemoveListener(string eventType, Callback handler)
        {
            OnListenerRemoved(eventType, Delegate.Remove(OnListenerRemoving(eventType, handler), handler));
        }

        public static void Broadcast(string eventType)
        {
            Callback callback = OnBroadcasting(eventType) as Callback;
            if (callback != null)
                callback();
        }

        internal static Delegate OnListenerAdding(string eventType, Delegate listener)
        {
            Delegate d;
            eventTable.TryGetValue(eventType, out d);
            if (d != null && d.GetType() != listener.GetType())
                throw new ArgumentException(string.Format("Attempting to add listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being added has type {2}", eventType, d.GetType().Name, listener.GetType().Name));
            return d;
        }

        internal static Delegate OnListenerRemoving(string eventType, Delegate listener)
        {
            Delegate d;
            eventTable.TryGetValue(eventType, out d);
            if (d != null && d.GetType() != listener.GetType())
                throw new ArgumentException(string.Format("Attempting to remove listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being removed has type {2}", eventType, d.GetType().Name, listener.GetType().Name));
            return d;
        }

        internal static void OnListenerRemoved(string eventType, Delegate remaining)
        {
            if (remaining == null)
                eventTable.Remove(eventType);
            else
                eventTable[eventType] = remaining;
        }

        /// <summary>
        /// The listeners of the event; a listener of another signature is an error.
        /// </summary>
        internal static Delegate OnBroadcasting(string eventType, Type callbackType = null)
        {
            Delegate d;
            if (!eventTable.TryGetValue(eventType, out d))
            {
                if (Mode == MessengerMode.REQUIRE_LISTENER)
                    throw new InvalidOperationException(string.Format("Broadcasting message {0} but no listener found.", eventType));
                return null;
            }
            if (d.GetType() != (callbackType ?? typeof(Callback)))
                throw new InvalidOperationException(string.Format("Broadcasting message {0} but listeners have a different signature than the broadcaster.", eventType));
            return d;
        }
    }

    public static class Messenger<T>
    {
        public static void AddListener(string eventType, Callback<T> handler)
        {
            Messenger.eventTable[eventType] = Delegate.Combine(Messenger.OnListenerAdding(eventType, handler), handler);
        }

        public static void RemoveListener(string eventType, Callback<T> handler)
        {
            Messenger.OnListenerRemoved(eventType, Delegate.Remove(Messenger.OnListenerRemoving(eventType, handler), handler));
        }

        public static void Broadcast(string eventType, T arg1)
        {
            Callback<T> callback = Messenger.OnBroadcasting(eventType, typeof(Callback<T>)) as Callback<T>;
            if (callback != null)
                callback(arg1);
        }
    }

    public static class Messenger<T, U>
    {
        public static void AddListener(string eventType, Callback<T, U> handler)
        {
            Messenger.eventTable[eventType] = Delegate.Combine(Messenger.OnListenerAdding(eventType, handler), handler);
        }

        public static void RemoveListener(string eventType, Callback<T, U> handler)
        {
            Messenger.OnListenerRemoved(eventType, Delegate.Remove(Messenger.OnListenerRemoving(eventType, handler), handler));
        }

        public static void Broadcast(string eventType, T arg1, U arg2)
        {
            Callback<T, U> callback = Messenger.OnBroadcasting(eventType, typeof(Callback<T, U>)) as Callback<T, U>;
            if (callback != null)
                callback(arg1, arg2);
        }
    }

    public static class Messenger<T, U, V>
    {
        public static void AddListener(string eventType, Callback<T, U, V> handler)
        {
            Messenger.eventTable[eventType] = Delegate.Combine(Messenger.OnListenerAdding(eventType, handler), handler);
        }

        public static void RemoveListener(string eventType, Callback<T, U, V> handler)
        {
            Messenger.OnListenerRemoved(eventType, Delegate.Remove(Messenger.OnListenerRemoving(eventType, handler), handler));
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3)
        {
            Callback<T, U, V> callback = Messenger.OnBroadcasting(eventType, typeof(Callback<T, U, V>)) as Callback<T, U, V>;
            if (callback != null)
                callback(arg1, arg2, arg3);
        }
    }

    public static class Messenger<T, U, V, W>
    {
        public static void AddListener(string eventType, Callback<T, U, V, W> handler)
        {
            Messenger.eventTable[eventType] = Delegate.Combine(Messenger.OnListenerAdding(eventType, handler), handler);
        }

        public static void RemoveListener(string eventType, Callback<T, U, V, W> handler)
        {
            Messenger.OnListenerRemoved(eventType, Delegate.Remove(Messenger.OnListenerRemoving(eventType, handler), handler));
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3, W arg4)
        {
            Callback<T, U, V, W> callback = Messenger.OnBroadcasting(eventType, typeof(Callback<T, U, V, W>)) as Callback<T, U, V, W>;
            if (callback != null)
                callback(arg1, arg2, arg3, arg4);
        }
    }

    public static class Messenger<T, U, V, W, X>
    {
        public static void AddListener(string eventType, Callback<T, U, V, W, X> handler)
        {
            Messenger.eventTable[eventType] = Delegate.Combine(Messenger.OnListenerAdding(eventType, handler), handler);
        }

        public static void RemoveListener(string eventType, Callback<T, U, V, W, X> handler)
        {
            Messenger.OnListenerRemoved(eventType, Delegate.Remove(Messenger.OnListenerRemoving(eventType, handler), handler));
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3, W arg4, X arg5)
        {
            Callback<T, U, V, W, X> callback = Messenger.OnBroadcasting(eventType, typeof(Callback<T, U, V, W, X>)) as Callback<T, U, V, W, X>;
            if (callback != null)
                callback(arg1, arg2, arg3, arg4, arg5);
        }
    }
}
