/*
 * Answers a room invitation by writing the accept flag, the phone OS byte and then the room id as
 * a uint, in that order.
 */
namespace LoveDance.Client.Network.Lantern
{
    public class GameMsg_C2S_InviteeResponse : GameMsgBase
    {
        public bool m_bAccept = false;
        public byte m_nPhoneOS = 0;
        public uint m_nRoomID = 0;

        public GameMsg_C2S_InviteeResponse()
            : base((int)GameMsgType.MSG_C2S_InviteeResponse)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bAccept);
            DataOut.PutByte(m_nPhoneOS);
            DataOut.PutUInt(m_nRoomID);

            return true;
        }
    }
}
