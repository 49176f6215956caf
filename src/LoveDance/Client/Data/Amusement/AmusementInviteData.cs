namespace LoveDance.Client.Data.Amusement
{
    /// <summary>
    /// An invitation into an amusement room (UIFlag.UI_AmusementInvite).
    /// </summary>
    public class AmusementInviteData
    {
        public uint m_RoomID = 0;
        public string m_RoomName = string.Empty;
        public uint m_RoleID = 0;
        public string m_RoleName = string.Empty;
        public bool m_IsVIP = false;
        public ushort m_VIPLevel = 0;
    }
}
