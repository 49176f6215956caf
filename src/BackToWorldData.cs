using LoveDance.Client.Common;

/// <summary>
/// What MainLogic.BackToWorld shows on the way back: a tips key (m_strTips), or the kick panel when
/// m_nRoleID names the role that kicked the player, and an optional second window.
/// </summary>
public class BackToWorldData
{
    public string m_strTips = string.Empty;
    public uint m_nRoleID = 0;
    public string m_strRoleName = string.Empty;
    public bool m_bIsVIP = false;
    public ushort m_nVIPLevel = 0;
    public ISecondFlagToWorld m_SecondFlagToWorld = null;
}
