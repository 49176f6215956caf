/*
 * Server reply to inviting someone into the group, one result byte.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nError: an EInviteDanceGroupMemberResult.
    /// </summary>
    public class GameMsg_S2C_InviteDanceGroupMemberResult : GameMsgBase
    {
        public byte m_nError = 0;

        public GameMsg_S2C_InviteDanceGroupMemberResult()
            : base((int)GameMsgType.MSG_S2C_InviteDanceGroupMemberResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The byte is kept as read, so values from 0 to 255 all pass decoding.
            m_nError = DataIn.GetByte();

            return true;
        }

        /// <summary>
        /// Static factory for an empty instance.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteDanceGroupMemberResult();
        }
    }
}
