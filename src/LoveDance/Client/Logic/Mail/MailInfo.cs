namespace LoveDance.Client.Logic.Mail
{
    /// <summary>
    /// A mail whose whole content has been loaded (GameMsg_S2C_GetMailInfo); MailData keeps it both
    /// as a list entry and as a loaded mail.
    /// </summary>
    public class MailInfo : MailBaseInfo
    {
    }
}
