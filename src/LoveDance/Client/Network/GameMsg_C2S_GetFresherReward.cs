/*
 * Client request for a fresher reward identified by m_nID. It is a single byte, so IDs above 255
 * cannot be sent.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_GetFresherReward : GameMsgBase
    {
        public byte m_nID = 0;

        public GameMsg_C2S_GetFresherReward()
            : base((int)GameMsgType.MSG_C2S_GetFresherReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nID);

            return true;
        }
    }
}
