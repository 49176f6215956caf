/*
 * Decodes the notice that a red envelope was sent by reading only the sender's name with
 * GetPerfixString. CreateMsg hands back an empty instance whose name stays string.Empty until
 * doDecode runs.
 */
namespace LoveDance.Client.Network.RedEnvelope
{
    /// <summary>
    /// Someone sent a red envelope.
    /// </summary>
    public class GameMsg_S2C_NewRedEnvelopeNotice : GameMsgBase
    {
        public string m_strSenderName = string.Empty;

        public GameMsg_S2C_NewRedEnvelopeNotice()
            : base((int)GameMsgType.MSG_S2C_NewRedEnvelopeNotice)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strSenderName = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NewRedEnvelopeNotice();
        }
    }
}
