/*
 * Decodes the server's notice of a new amusement room host. It reads the old host ID, the new host
 * ID and the room password, in that order.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// The amusement room's host changed; a password is set for the new host.
    /// </summary>
    public class GameMsg_S2C_ChangeAmusementRoomHostSuc : GameMsgBase
    {
        public uint m_OldHostID = 0;
        public uint m_NewHostID = 0;
        public string m_RoomPwd = string.Empty;

        public GameMsg_S2C_ChangeAmusementRoomHostSuc()
            : base((int)GameMsgType.MSG_S2C_ChangeAmusementRoomHostSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The reads must follow the server's write order: two uints, then the string. Reading
            // them in any other order shifts every later value.
            m_OldHostID = DataIn.GetUInt();
            m_NewHostID = DataIn.GetUInt();
            m_RoomPwd = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeAmusementRoomHostSuc();
        }
    }
}
