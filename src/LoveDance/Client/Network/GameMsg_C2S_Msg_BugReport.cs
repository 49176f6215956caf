/*
 * Client request carrying the bug list as one string. doEncode writes m_BugList unchanged, so all
 * entries must already be joined into it.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_Msg_BugReport : GameMsgBase
    {
        public string m_BugList = string.Empty;

        public GameMsg_C2S_Msg_BugReport()
            : base((int)GameMsgType.MSG_C2S_Msg_BugReport)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_BugList);

            return true;
        }
    }
}
