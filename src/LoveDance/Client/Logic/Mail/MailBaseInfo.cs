using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Mail
{
    /// <summary>
    /// A mail as the mailbox list holds it (MailData).
    /// </summary>
    public class MailBaseInfo
    {
        public long m_nMailID = 0;
        /// <summary>
        /// Seconds since 1970.
        /// </summary>
        public int m_nSendTime = 0;

        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_nMailID = DataIn.GetLong();
            m_nSendTime = DataIn.GetInt();
        }
    }
}
