using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// A table from message id to the processors one owner registered. Every observer alive receives
    /// each message that NetworkMgr dispatches; several observers may register the same id, and all
    /// their processors are called, observers in the order they were made, processors in the order
    /// they were added. Release drops the observer for good.
    /// </summary>
    public class NetMsgObserver
    {
        private static readonly List<NetMsgObserver> s_Observers = new List<NetMsgObserver>();

        private readonly Dictionary<int, List<NetMsgProcessor>> m_Processors = new Dictionary<int, List<NetMsgProcessor>>();
        private bool m_bReleased = false;

        public NetMsgObserver()
        {
            s_Observers.Add(this);
        }

        public void AddNetMsgProcessor(int nMsgType, NetMsgProcessor processor)
        {
            List<NetMsgProcessor> list;
            if (!m_Processors.TryGetValue(nMsgType, out list))
            {
                list = new List<NetMsgProcessor>();
                m_Processors.Add(nMsgType, list);
            }
            list.Add(processor);
        }

        public void AddNetMsgProcessor(uint nMsgType, NetMsgProcessor processor)
        {
            AddNetMsgProcessor((int)nMsgType, processor);
        }

        public void AddNetMsgProcessor(GameMsgType msgType, NetMsgProcessor processor)
        {
            AddNetMsgProcessor((int)msgType, processor);
        }

        public void RemoveNetMsgProcessor(int nMsgType, NetMsgProcessor processor)
        {
            List<NetMsgProcessor> list;
            if (m_Processors.TryGetValue(nMsgType, out list))
            {
                list.Remove(processor);
            }
        }

        public void ClearNetMsgProcessor()
        {
            m_Processors.Clear();
        }

        /// <summary>
        /// Clears the table and stops this observer from receiving anything more.
        /// </summary>
        public void Release()
        {
            m_Processors.Clear();
            m_bReleased = true;
            s_Observers.Remove(this);
        }

        private bool IsRegistered(int nMsgType, NetMsgProcessor processor)
        {
            List<NetMsgProcessor> list;
            return !m_bReleased && m_Processors.TryGetValue(nMsgType, out list) && list.Contains(processor);
        }

        /// <summary>
        /// Calls every processor registered for the message's id. A processor may add or remove
        /// processors or release observers: what is removed meanwhile is not called any more, what is
        /// added meanwhile first runs for the next message.
        /// </summary>
        internal static void Dispatch(GameMsgBase msg)
        {
            NetMsgObserver[] observers = s_Observers.ToArray();
            for (int i = 0; i < observers.Length; ++i)
            {
                NetMsgObserver observer = observers[i];
                List<NetMsgProcessor> list;
                if (observer.m_bReleased || !observer.m_Processors.TryGetValue(msg.m_nMsgType, out list))
                {
                    continue;
                }
                NetMsgProcessor[] processors = list.ToArray();
                for (int n = 0; n < processors.Length; ++n)
                {
                    if (observer.IsRegistered(msg.m_nMsgType, processors[n]))
                    {
                        processors[n](msg);
                    }
                }
            }
        }
    }
}
