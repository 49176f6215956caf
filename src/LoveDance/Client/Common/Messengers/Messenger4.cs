/*
 * Routes four-argument events by name through MessengerInternal. Listeners are added to and
 * removed from the combined delegate stored there. Broadcast calls the delegate GetListeners
 * returns for the given mode and does nothing when that is null.
 */
using LoveDance.Client.Common;

namespace LoveDance.Client.Common.Messengers
{
    public static class Messenger<T, U, V, X>
    {
        public static void AddListener(string eventType, Callback<T, U, V, X> handler)
        {
            MessengerInternal.OnListenerAdding(eventType, handler);
            MessengerInternal.s_EventTable[eventType] = (Callback<T, U, V, X>)MessengerInternal.s_EventTable[eventType] + handler;
        }

        public static void RemoveListener(string eventType, Callback<T, U, V, X> handler)
        {
            if (MessengerInternal.OnListenerRemoving(eventType, handler))
            {
                MessengerInternal.s_EventTable[eventType] = (Callback<T, U, V, X>)MessengerInternal.s_EventTable[eventType] - handler;
                MessengerInternal.OnListenerRemoved(eventType);
            }
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3, X arg4)
        {
            Broadcast(eventType, arg1, arg2, arg3, arg4, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3, X arg4, MessengerMode mode)
        {
            Callback<T, U, V, X> callback = MessengerInternal.GetListeners<Callback<T, U, V, X>>(eventType, mode);
            if (callback != null)
            {
                // Handlers run synchronously in the order they were added. If one throws, the
                // handlers after it are skipped and the exception reaches the caller of Broadcast.
                callback(arg1, arg2, arg3, arg4);
            }
        }
    }
}
