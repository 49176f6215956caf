using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Mail
{
    /// <summary>
    /// A mail as the mailbox list holds it (MailData): who sent it, its title, when, and whether it was read.
    /// </summary>
    public class MailBaseInfo
    {
        public long m_nMailID = 0;
        /// <summary>
        /// Seconds since 1970.
        /// </summary>
        public int m_nSendTime = 0;
        public uint m_nSenderID = 0;
        public string m_strSenderName = string.Empty;
        public string m_strTitle = string.Empty;
        public bool m_bRead = false;

        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_nMailID = DataIn.GetLong();
            m_nSendTime = DataIn.GetInt();
            m_nSenderID = DataIn.GetUInt();
            m_strSenderName = DataIn.GetPerfixString();
            m_strTitle = DataIn.GetPerfixString();
            m_bRead = DataIn.GetBool();
        }
    }
}
