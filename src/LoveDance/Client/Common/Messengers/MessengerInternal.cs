using System;
using System.Collections.Generic;

namespace LoveDance.Client.Common.Messengers
{
    /// <summary>
    /// A listener was added or removed with a signature other than the one the event already has.
    /// </summary>
    public class ListenerException : Exception
    {
        public ListenerException(string msg)
            : base(msg)
        {
        }
    }

    /// <summary>
    /// A REQUIRE_LISTENER broadcast found no listener, or found one of another signature.
    /// </summary>
    public class BroadcastException : Exception
    {
        public BroadcastException(string msg)
            : base(msg)
        {
        }
    }

    /// <summary>
    /// The event table shared by every Messenger arity: one delegate per event name.
    /// </summary>
    internal static class MessengerInternal
    {
        public static readonly Dictionary<string, Delegate> s_EventTable = new Dictionary<string, Delegate>();

        public static void OnListenerAdding(string eventType, Delegate listenerBeingAdded)
        {
            if (!s_EventTable.ContainsKey(eventType))
            {
                s_EventTable.Add(eventType, null);
            }

            Delegate d = s_EventTable[eventType];
            if (d != null && d.GetType() != listenerBeingAdded.GetType())
            {
                throw new ListenerException(string.Format("Attempting to add listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being added has type {2}",
                    eventType, d.GetType().Name, listenerBeingAdded.GetType().Name));
            }
        }

        /// <summary>
        /// False when there is nothing to remove; removing a listener that was never added is not an error.
        /// </summary>
        public static bool OnListenerRemoving(string eventType, Delegate listenerBeingRemoved)
        {
            Delegate d;
            if (!s_EventTable.TryGetValue(eventType, out d) || d == null)
            {
                return false;
            }
            if (d.GetType() != listenerBeingRemoved.GetType())
            {
                throw new ListenerException(string.Format("Attempting to remove listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being removed has type {2}",
                    eventType, d.GetType().Name, listenerBeingRemoved.GetType().Name));
            }
            return true;
        }

        public static void OnListenerRemoved(string eventType)
        {
            if (s_EventTable.ContainsKey(eventType) && s_EventTable[eventType] == null)
            {
                s_EventTable.Remove(eventType);
            }
        }

        /// <summary>
        /// The listeners of the event as type T, or null when there are none. A listener of another
        /// signature is an error in either mode.
        /// </summary>
        public static T GetListeners<T>(string eventType, MessengerMode mode) where T : class
        {
            Delegate d;
            if (!s_EventTable.TryGetValue(eventType, out d) || d == null)
            {
                if (mode == MessengerMode.REQUIRE_LISTENER)
                {
                    throw new BroadcastException(string.Format("Broadcasting message \"{0}\" but no listener found.", eventType));
                }
                return null;
            }

            T callback = d as T;
            if (callback == null)
            {
                throw new BroadcastException(string.Format("Broadcasting message \"{0}\" but listeners have a different signature than the broadcaster.", eventType));
            }
            return callback;
        }
    }
}
