/*
 * Decodes the server's notice that a seat was opened or closed by reading three bytes in order:
 * seat type, seat position and new state. CreateMsg hands the decoder a fresh, empty instance to
 * fill.
 */
namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// A seat (room type, a RoleRoomType, and position) was opened or closed (a RoomPosState).
    /// </summary>
    public class GameMsg_S2C_ChangeRoomPosStateSuc : GameMsgBase
    {
        public byte m_nRoleRoomType = 0;
        public byte m_nRoleRoomPos = 0;
        public byte m_nRoomPosState = 0;

        public GameMsg_S2C_ChangeRoomPosStateSuc()
            : base((int)GameMsgType.MSG_S2C_ChangeRoomPosStateSuc)
        {
        }

        /// <summary>
        /// Reads exactly three bytes and returns true without checking their values.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleRoomType = DataIn.GetByte();
            m_nRoleRoomPos = DataIn.GetByte();
            m_nRoomPosState = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoomPosStateSuc();
        }
    }
}
