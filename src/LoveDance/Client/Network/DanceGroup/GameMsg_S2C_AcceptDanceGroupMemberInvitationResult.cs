/*
 * Server reply to accepting a group invitation, holding one result byte.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nError: an EAcceptDanceGroupMemberResult.
    /// </summary>
    public class GameMsg_S2C_AcceptDanceGroupMemberInvitationResult : GameMsgBase
    {
        public byte m_nError = 0;

        public GameMsg_S2C_AcceptDanceGroupMemberInvitationResult()
            : base((int)GameMsgType.MSG_S2C_AcceptDanceGroupMemberInvitationResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The whole payload is one byte, so m_nError spans 0 to 255 and nothing else is read.
            m_nError = DataIn.GetByte();

            return true;
        }

        /// <summary>
        /// Static factory returning a new instance with m_nError still 0, typed as GameMsgBase.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AcceptDanceGroupMemberInvitationResult();
        }
    }
}
