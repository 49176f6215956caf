/*
 * Decodes a seat's new state after a successful change by reading three bytes in order: role type,
 * seat position, then the state. This is the same order in which GameMsg_C2S_ChangeRoomPosState
 * writes its three fields.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// A seat of the room changed its state.
    /// </summary>
    public class GameMsg_S2C_ChangeRoleRoomStateSuc : GameMsgBase
    {
        public byte m_nRoleRoomType = 0;
        public byte m_nRoleRoomPos = 0;
        public byte m_nRoleRoomState = 0;

        public GameMsg_S2C_ChangeRoleRoomStateSuc()
            : base((int)GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleRoomType = DataIn.GetByte();
            m_nRoleRoomPos = DataIn.GetByte();
            m_nRoleRoomState = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoleRoomStateSuc();
        }
    }
}
