/*
 * Sends a room id, the typed password and two flags to the server; doEncode writes them in the
 * declared order, with the password as a prefixed string.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// Entering a room that asked for its password (GameMsg_S2C_RoomRequriePwd), with the password typed.
    /// </summary>
    public class GameMsg_C2S_EnterRoom : GameMsgBase
    {
        public uint m_nRoomID = 0;
        public string m_strRoomPwd = string.Empty;
        public bool m_bAudience = false;
        public byte m_nPhoneOS = 0;

        public GameMsg_C2S_EnterRoom()
            : base((int)GameMsgType.MSG_C2S_EnterRoom)
        {
        }

        /// <summary>
        /// The writes follow the wire layout: uint id, password, audience bool, phone OS byte.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutPerfixString(m_strRoomPwd);
            DataOut.PutBool(m_bAudience);
            DataOut.PutByte(m_nPhoneOS);

            return true;
        }
    }
}
