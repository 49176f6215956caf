/// <summary>
/// The role that kicked the player out of a room, shown by the kick window (UIFlag.UI_RoomKick).
/// </summary>
public class RoomKickData
{
    public uint m_nRoleID = 0;
    public string m_strRoleName = string.Empty;
    public bool m_bIsVIP = false;
    public ushort m_nVIPLevel = 0;
}
