namespace LoveDance.Client.Network
{
    /// <summary>
    /// A message of the game protocol. A frame on the wire is the ushort length of the whole frame, the ushort
    /// message type, then the body that doEncode writes (client to server) or doDecode reads (server to client).
    /// </summary>
    public class GameMsgBase
    {
        public ushort m_nMsgType = 0;

        public GameMsgBase(int nMsgType)
        {
            m_nMsgType = (ushort)nMsgType;
        }

        public virtual bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

        public virtual bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
    }
}
