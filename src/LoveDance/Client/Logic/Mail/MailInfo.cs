using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Mail
{
    /// <summary>
    /// A mail whose whole content has been loaded (GameMsg_S2C_GetMailInfo); MailData keeps it both
    /// as a list entry and as a loaded mail.
    /// </summary>
    public class MailInfo : MailBaseInfo
    {
        public string m_strContent = string.Empty;

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_strContent = DataIn.GetPerfixString();
        }
    }
}
