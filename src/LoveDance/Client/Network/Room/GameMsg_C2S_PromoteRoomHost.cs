/*
 * Builds the request to hand room host to another seat. The seat is named by two bytes written in
 * order: its role type, then its position. Both default to 0.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    public class GameMsg_C2S_PromoteRoomHost : GameMsgBase
    {
        public byte m_nNewHostType = 0;
        public byte m_nNewHostPos = 0;

        public GameMsg_C2S_PromoteRoomHost()
            : base((int)GameMsgType.MSG_C2S_PromoteRoomHost)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nNewHostType);
            DataOut.PutByte(m_nNewHostPos);

            return true;
        }
    }
}
