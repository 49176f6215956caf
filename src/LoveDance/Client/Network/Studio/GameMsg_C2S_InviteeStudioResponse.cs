/*
 * Builds the invitee's answer to a studio invitation: doEncode writes the accept flag, then
 * m_nRoomID as a uint, in that order.
 */
namespace LoveDance.Client.Network.Studio
{
    public class GameMsg_C2S_InviteeStudioResponse : GameMsgBase
    {
        public bool m_bAccept = false;
        public uint m_nRoomID = 0;

        public GameMsg_C2S_InviteeStudioResponse()
            : base((int)GameMsgType.MSG_C2S_InviteeStudioResponse)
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
