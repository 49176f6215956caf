/*
 * The client's answer to a room invitation: a bool saying whether it accepts, then the uint room
 * ID.
 */
namespace LoveDance.Client.Network.Amusement
{
    public class GameMsg_C2S_AmusementInviteResponse : GameMsgBase
    {
        public bool m_bAccept = false;
        public uint m_nRoomID = 0;

        public GameMsg_C2S_AmusementInviteResponse()
            : base((int)GameMsgType.MSG_C2S_AmusementInviteResponse)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bAccept);
            DataOut.PutUInt(m_nRoomID);

            return true;
        }
    }
}
