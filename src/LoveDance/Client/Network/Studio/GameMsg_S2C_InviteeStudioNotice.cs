/*
 * Decodes a studio invitation sent to the player: a uint inviter id, the inviter name read with
 * GetPerfixString, then a uint room id.
 */
namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// A role invites the player into its studio.
    /// </summary>
    public class GameMsg_S2C_InviteeStudioNotice : GameMsgBase
    {
        public uint m_nInviterId = 0;
        public string m_strInviterName = string.Empty;
        public uint m_nRoomID = 0;

        public GameMsg_S2C_InviteeStudioNotice()
            : base((int)GameMsgType.MSG_S2C_InviteeStudioNotice)
        {
        }

        /// <summary>
        /// The reads must keep this order, because each one continues where the last stopped in the
        /// shared buffer.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nInviterId = DataIn.GetUInt();
            m_strInviterName = DataIn.GetPerfixString();
            m_nRoomID = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteeStudioNotice();
        }
    }
}
