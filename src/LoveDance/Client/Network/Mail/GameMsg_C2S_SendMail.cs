namespace LoveDance.Client.Network.Mail
{
    /// <summary>
    /// A mail to another role: by its id where the writer was opened for one (MailWriterParam), else by the
    /// name typed.
    /// </summary>
    public class GameMsg_C2S_SendMail : GameMsgBase
    {
        public uint m_nReceiverID = 0;
        public string m_strReceiverName = string.Empty;
        public string m_strTitle = string.Empty;
        public string m_strContent = string.Empty;

        public GameMsg_C2S_SendMail()
            : base((int)GameMsgType.MSG_C2S_SendMail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nReceiverID);
            DataOut.PutPerfixString(m_strReceiverName);
            DataOut.PutPerfixString(m_strTitle);
            DataOut.PutPerfixString(m_strContent);
            return true;
        }
    }
}
