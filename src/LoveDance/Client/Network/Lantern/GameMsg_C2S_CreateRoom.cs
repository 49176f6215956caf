/*
 * Asks to create a room: it writes the name and the password as strings, then the room type and
 * the phone OS as single bytes. This fixed order is the wire layout.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    public class GameMsg_C2S_CreateRoom : GameMsgBase
    {
        public string m_strRoomName = string.Empty;
        public string m_strRoomPwd = string.Empty;
        public byte m_nRoomType = 0;
        public byte m_nPhoneOS = 0;

        public GameMsg_C2S_CreateRoom()
            : base((int)GameMsgType.MSG_C2S_CreateRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strRoomName);
            DataOut.PutPerfixString(m_strRoomPwd);
            DataOut.PutByte(m_nRoomType);
            DataOut.PutByte(m_nPhoneOS);

            return true;
        }
    }
}
