/*
 * Asks to enter a room by writing the room id as a uint, a bool for joining as audience, and then
 * the phone OS byte, in that wire order.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    public class GameMsg_C2S_TryEnterRoom : GameMsgBase
    {
        public uint m_nRoomID = 0;
        public bool m_bAudience = false;
        public byte m_nPhoneOS = 0;

        public GameMsg_C2S_TryEnterRoom()
            : base((int)GameMsgType.MSG_C2S_TryEnterRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutBool(m_bAudience);
            DataOut.PutByte(m_nPhoneOS);

            return true;
        }
    }
}
