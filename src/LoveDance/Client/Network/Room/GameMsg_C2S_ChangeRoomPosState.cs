/*
 * Builds the request to change the state of one room seat. It writes three bytes in a fixed order:
 * role type, seat position, then the new state. The receiver reads them in that same order.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    public class GameMsg_C2S_ChangeRoomPosState : GameMsgBase
    {
        public byte m_nRoleRoomType = 0;
        public byte m_nRoleRoomPos = 0;
        public byte m_nRoomPosState = 0;

        public GameMsg_C2S_ChangeRoomPosState()
            : base((int)GameMsgType.MSG_C2S_ChangeRoomPosState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoleRoomType);
            DataOut.PutByte(m_nRoleRoomPos);
            DataOut.PutByte(m_nRoomPosState);

            return true;
        }
    }
}
