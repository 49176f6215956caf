/*
 * Handles two-argument events the same way as the one-argument messenger. Handlers live as one
 * combined Callback<T, U> per name in MessengerInternal.s_EventTable, and Broadcast calls whatever
 * GetListeners returns.
 */
using LoveDance.Client.Common;

namespace LoveDance.Client.Common.Messengers
{
    public static class Messenger<T, U>
    {
        public static void AddListener(string eventType, Callback<T, U> handler)
        {
            MessengerInternal.OnListenerAdding(eventType, handler);
            MessengerInternal.s_EventTable[eventType] = (Callback<T, U>)MessengerInternal.s_EventTable[eventType] + handler;
        }

        public static void RemoveListener(string eventType, Callback<T, U> handler)
        {
            if (MessengerInternal.OnListenerRemoving(eventType, handler))
            {
                // Delegate subtraction drops only the last added copy of handler, so a handler
                // added twice still runs once after one removal. Removing a handler that was never
                // added leaves the delegate unchanged.
                MessengerInternal.s_EventTable[eventType] = (Callback<T, U>)MessengerInternal.s_EventTable[eventType] - handler;
                MessengerInternal.OnListenerRemoved(eventType);
            }
        }

        public static void Broadcast(string eventType, T arg1, U arg2)
        {
            Broadcast(eventType, arg1, arg2, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public static void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode)
        {
            Callback<T, U> callback = MessengerInternal.GetListeners<Callback<T, U>>(eventType, mode);
            if (callback != null)
            {
                callback(arg1, arg2);
            }
        }
    }
}
