namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// A player recommended as a friend.
    /// </summary>
    public class PlayerInfo
    {
        public uint m_nRoleID = 0;
        public string m_strName = string.Empty;
        public byte m_nSex = 0;
    }
}
