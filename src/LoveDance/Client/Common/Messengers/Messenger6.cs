/*
 * Implements the six-argument form of the name-keyed messenger, the widest Callback declared.
 * Handlers for an event name are kept as one multicast delegate in MessengerInternal.s_EventTable.
 * AddListener and RemoveListener rebuild it with delegate + and -, and Broadcast calls it with all
 * six arguments.
 */
using LoveDance.Client.Common;

namespace LoveDance.Client.Common.Messengers
{
    public static class Messenger<T, U, V, X, Y, Z>
    {
        public static void AddListener(string eventType, Callback<T, U, V, X, Y, Z> handler)
        {
            MessengerInternal.OnListenerAdding(eventType, handler);
            // Delegate + treats a null stored entry as empty, so the first listener becomes the
            // whole delegate.
            MessengerInternal.s_EventTable[eventType] = (Callback<T, U, V, X, Y, Z>)MessengerInternal.s_EventTable[eventType] + handler;
        }

        public static void RemoveListener(string eventType, Callback<T, U, V, X, Y, Z> handler)
        {
            if (MessengerInternal.OnListenerRemoving(eventType, handler))
            {
                MessengerInternal.s_EventTable[eventType] = (Callback<T, U, V, X, Y, Z>)MessengerInternal.s_EventTable[eventType] - handler;
                MessengerInternal.OnListenerRemoved(eventType);
            }
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3, X arg4, Y arg5, Z arg6)
        {
            Broadcast(eventType, arg1, arg2, arg3, arg4, arg5, arg6, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3, X arg4, Y arg5, Z arg6, MessengerMode mode)
        {
            Callback<T, U, V, X, Y, Z> callback = MessengerInternal.GetListeners<Callback<T, U, V, X, Y, Z>>(eventType, mode);
            if (callback != null)
            {
                callback(arg1, arg2, arg3, arg4, arg5, arg6);
            }
        }
    }
}
