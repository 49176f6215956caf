/*
 * Plain data holder for a role ID, an inviter flag, and a couple's sex and name.
 */
using LoveDance.Client.Common;

public class EggParam
{
    public uint m_nRoleID;
    public bool m_bIsInviter;
    public Sex_Type m_CoupleSex;
    public string m_CoupleName = string.Empty;
}
