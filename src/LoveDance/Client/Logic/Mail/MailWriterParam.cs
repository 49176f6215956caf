/*
 * Plain fields for a role id, role name and default title, with no behavior.
 */
namespace LoveDance.Client.Logic.Mail
{
    public class MailWriterParam
    {
        public uint m_RoleId;
        public string m_RoleName;
        public string m_DefaultTitle;
    }
}
