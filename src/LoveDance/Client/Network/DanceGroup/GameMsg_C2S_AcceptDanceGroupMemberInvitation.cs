/*
 * Client message that writes the dance group ID as a uint, then the inviter's name string, in that
 * order.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_AcceptDanceGroupMemberInvitation : GameMsgBase
    {
        public uint m_DanceGroupId = 0;
        public string m_InviterName = string.Empty;

        public GameMsg_C2S_AcceptDanceGroupMemberInvitation()
            : base((int)GameMsgType.MSG_C2S_AcceptDanceGroupMemberInvitation)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_DanceGroupId);
            DataOut.PutPerfixString(m_InviterName);

            return true;
        }
    }
}
