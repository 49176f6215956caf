/*
 * Client request to invite a role into the dance group. doEncode writes m_nInviteeRoleID as one
 * uint.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_InviteDanceGroupMember : GameMsgBase
    {
        public uint m_nInviteeRoleID = 0;

        public GameMsg_C2S_InviteDanceGroupMember()
            : base((int)GameMsgType.MSG_C2S_InviteDanceGroupMember)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nInviteeRoleID);

            return true;
        }
    }
}
