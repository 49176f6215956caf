/*
 * Gives one-argument events a typed subscribe and broadcast API over MessengerInternal's shared
 * table, where each event name maps to one combined delegate. Handlers are added and removed with
 * delegate + and -, and Broadcast calls what GetListeners returns.
 */
using LoveDance.Client.Common;

namespace LoveDance.Client.Common.Messengers
{
    public static class Messenger<T>
    {
        public static void AddListener(string eventType, Callback<T> handler)
        {
            MessengerInternal.OnListenerAdding(eventType, handler);
            // The stored entry is cast to Callback<T>, so an entry of another delegate type under
            // this name makes the cast throw.
            MessengerInternal.s_EventTable[eventType] = (Callback<T>)MessengerInternal.s_EventTable[eventType] + handler;
        }

        public static void RemoveListener(string eventType, Callback<T> handler)
        {
            if (MessengerInternal.OnListenerRemoving(eventType, handler))
            {
                MessengerInternal.s_EventTable[eventType] = (Callback<T>)MessengerInternal.s_EventTable[eventType] - handler;
                MessengerInternal.OnListenerRemoved(eventType);
            }
        }

        public static void Broadcast(string eventType, T arg1)
        {
            Broadcast(eventType, arg1, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public static void Broadcast(string eventType, T arg1, MessengerMode mode)
        {
            Callback<T> callback = MessengerInternal.GetListeners<Callback<T>>(eventType, mode);
            if (callback != null)
            {
                callback(arg1);
            }
        }
    }
}
