/*
 * Sends divorce chat text. doEncode writes m_ChatContent as one prefixed string, which is empty
 * unless set.
 */
namespace LoveDance.Client.Network.Divorce
{
    public class GameMsg_C2S_DivorceChat : GameMsgBase
    {
        public string m_ChatContent = string.Empty;

        public GameMsg_C2S_DivorceChat()
            : base((int)GameMsgType.MSG_C2S_DivorceChat)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_ChatContent);

            return true;
        }
    }
}
