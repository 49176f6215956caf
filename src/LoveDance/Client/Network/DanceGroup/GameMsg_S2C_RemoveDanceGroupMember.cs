/*
 * Server notice, registered under MSG_S2C_KickOutDanceGroupMember, that removes one member from
 * the group, identified only by the 32-bit role id read in doDecode.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_S2C_RemoveDanceGroupMember : GameMsgBase
    {
        public uint m_nRoleID = 0;

        public GameMsg_S2C_RemoveDanceGroupMember()
            : base((int)GameMsgType.MSG_S2C_KickOutDanceGroupMember)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveDanceGroupMember();
        }
    }
}
