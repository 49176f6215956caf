/*
 * Server notice that the player was invited into a group, naming the inviter and the group.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_S2C_BeInvitedAsDanceGroupMember : GameMsgBase
    {
        public string m_InviterName = string.Empty;
        public uint m_DanceGroupId = 0;
        public string m_DanceGroupName = string.Empty;

        public GameMsg_S2C_BeInvitedAsDanceGroupMember()
            : base((int)GameMsgType.MSG_S2C_BeInvitedAsDanceGroupMember)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Read order is fixed: inviter name, then the 32-bit group id, then the group name;
            // reordering these would shift every later field.
            m_InviterName = DataIn.GetPerfixString();
            m_DanceGroupId = DataIn.GetUInt();
            m_DanceGroupName = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BeInvitedAsDanceGroupMember();
        }
    }
}
