/*
 * Server reply to an auto speech send, read as one bool into m_bSendSuc. The value stays false
 * until doDecode has run.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_AutoSpeechResponse : GameMsgBase
    {
        public bool m_bSendSuc = false;

        public GameMsg_S2C_AutoSpeechResponse()
            : base((int)GameMsgType.MSG_S2C_AutoSpeechResponse)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bSendSuc = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AutoSpeechResponse();
        }
    }
}
