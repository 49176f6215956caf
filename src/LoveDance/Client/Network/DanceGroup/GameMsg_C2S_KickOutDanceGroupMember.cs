/*
 * Client request to kick a member out of the dance group. doEncode writes m_nTargetRoleID as one
 * uint.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_KickOutDanceGroupMember : GameMsgBase
    {
        public uint m_nTargetRoleID = 0;

        public GameMsg_C2S_KickOutDanceGroupMember()
            : base((int)GameMsgType.MSG_C2S_KickOutDanceGroupMember)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTargetRoleID);

            return true;
        }
    }
}
