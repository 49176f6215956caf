/*
 * Carries the failure answer to responding to a studio invitation: doDecode reads one byte into
 * m_ErrorType and always returns true, and CreateMsg gives a fresh instance with the field at 0.
 */
namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// m_ErrorType: a StudioInviteeResponseError.
    /// </summary>
    public class GameMsg_S2C_InviteeStudioResponseFail : GameMsgBase
    {
        public byte m_ErrorType = 0;

        public GameMsg_S2C_InviteeStudioResponseFail()
            : base((int)GameMsgType.MSG_S2C_InviteeStudioResponseFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteeStudioResponseFail();
        }
    }
}
