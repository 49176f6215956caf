using LoveDance.Client.Network;

namespace LoveDance.Client.Logic
{
    /// <summary>
    /// A module that keeps its data in step with the server. It registers its processors on the
    /// observer of the object that made it (MainLogic's), in RegistNetMessage.
    /// </summary>
    public class BaseLogic
    {
        private readonly NetMsgObserver m_NetObserver;

        public BaseLogic(NetMsgObserver netObserver)
        {
            m_NetObserver = netObserver;
        }

        public NetMsgObserver NetObserver
        {
            get { return m_NetObserver; }
        }

        public virtual void RegistNetMessage()
        {
        }
    }
}
