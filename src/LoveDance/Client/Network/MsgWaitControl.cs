using System;
using System.Collections.Generic;
using UnityEngine;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The state of waiting for a reply: the ids awaited since the last StartWaiting. The wait ends
    /// when one of them arrives, when the connection is lost, on StopWaiting, or after WaitTimeout
    /// seconds of game time. WaitingChanged tells whoever shows the waiting screen when a wait
    /// begins (true) and ends (false).
    /// </summary>
    public static class MsgWaitControl
    {
        public const float WaitTimeout = 15f;

        public static event Action<bool> WaitingChanged;

        private static readonly List<ushort> s_Awaited = new List<ushort>();
        private static float s_fStartTime = 0f;

        public static bool IsWaiting
        {
            get { return s_Awaited.Count > 0; }
        }

        /// <summary>
        /// Waits for any of the ids; a wait already running is replaced.
        /// </summary>
        public static void StartWaiting(params GameMsgType[] msgTypes)
        {
            bool wasWaiting = IsWaiting;
            s_Awaited.Clear();
            if (msgTypes != null)
            {
                for (int i = 0; i < msgTypes.Length; ++i)
                {
                    s_Awaited.Add((ushort)msgTypes[i]);
                }
            }
            s_fStartTime = Time.time;
            if (wasWaiting != IsWaiting && WaitingChanged != null)
            {
                WaitingChanged(IsWaiting);
            }
        }

        public static void StopWaiting()
        {
            if (IsWaiting)
            {
                s_Awaited.Clear();
                if (WaitingChanged != null)
                {
                    WaitingChanged(false);
                }
            }
        }

        /// <summary>
        /// Told by NetworkMgr of each message before it is dispatched, so that a processor may start
        /// the next wait.
        /// </summary>
        internal static void OnMsgArrived(ushort nMsgType)
        {
            if (s_Awaited.Contains(nMsgType) || nMsgType == (ushort)GameMsgType.MSG_S2C_Disconnect)
            {
                StopWaiting();
            }
        }

        /// <summary>
        /// Called by NetworkMgr once a frame.
        /// </summary>
        internal static void Update()
        {
            if (IsWaiting && Time.time - s_fStartTime > WaitTimeout)
            {
                Debug.LogWarning("MsgWaitControl: no reply (" + string.Join(", ", s_Awaited) + ") within " + WaitTimeout + " s");
                StopWaiting();
            }
        }
    }
}
