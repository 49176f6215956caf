using LoveDance.Client.Common;

namespace LoveDance.Client.Common.Messengers
{
    /// <summary>
    /// Events by name: listeners are added and removed by event name, Broadcast calls every listener
    /// of the name. One event name has one signature for all its listeners (the arity and types of
    /// the Messenger it is added through).
    /// </summary>
    public static class Messenger
    {
        public static void AddListener(string eventType, Callback handler)
        {
            MessengerInternal.OnListenerAdding(eventType, handler);
            MessengerInternal.s_EventTable[eventType] = (Callback)MessengerInternal.s_EventTable[eventType] + handler;
        }

        public static void RemoveListener(string eventType, Callback handler)
        {
            if (MessengerInternal.OnListenerRemoving(eventType, handler))
            {
                MessengerInternal.s_EventTable[eventType] = (Callback)MessengerInternal.s_EventTable[eventType] - handler;
                MessengerInternal.OnListenerRemoved(eventType);
            }
        }

        public static void Broadcast(string eventType)
        {
            Broadcast(eventType, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public static void Broadcast(string eventType, MessengerMode mode)
        {
            Callback callback = MessengerInternal.GetListeners<Callback>(eventType, mode);
            if (callback != null)
            {
                callback();
            }
        }
    }
}
