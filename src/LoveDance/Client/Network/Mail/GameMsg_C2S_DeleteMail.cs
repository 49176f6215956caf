/*
 * Asks the server to delete one mail; the body is only m_nMailID, written as an 8-byte long by
 * doEncode.
 */
namespace LoveDance.Client.Network.Mail
{
    public class GameMsg_C2S_DeleteMail : GameMsgBase
    {
        public long m_nMailID = 0;

        public GameMsg_C2S_DeleteMail()
            : base((int)GameMsgType.MSG_C2S_DeleteMail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutLong(m_nMailID);
            return true;
        }
    }
}
