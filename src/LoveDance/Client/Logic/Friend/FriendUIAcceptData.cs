namespace LoveDance.Client.Logic.Friend
{
    /// <summary>
    /// A friend application the player may accept (UIFlag.UI_Friend_Accept): who applies and how
    /// they call each other.
    /// </summary>
    public class FriendUIAcceptData
    {
        public uint m_nRoleId = 0;
        public string m_strRoleName = string.Empty;
        public byte m_CallBy = 0;
        public byte m_CallTo = 0;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;
        public bool m_bInsertMsgBox = false;
    }
}
