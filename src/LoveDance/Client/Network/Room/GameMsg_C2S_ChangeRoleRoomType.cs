/*
 * Builds the request to change the player's role type in the room. Only m_nRoleRoomType is
 * written, as one byte, so set it before encoding.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    public class GameMsg_C2S_ChangeRoleRoomType : GameMsgBase
    {
        public byte m_nRoleRoomType = 0;

        public GameMsg_C2S_ChangeRoleRoomType()
            : base((int)GameMsgType.MSG_C2S_ChangeRoleRoomType)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoleRoomType);

            return true;
        }
    }
}
