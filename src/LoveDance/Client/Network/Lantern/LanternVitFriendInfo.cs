namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A friend in the stamina exchange: the stamina it gave the player (waiting to be accepted)
    /// and the stamina the player gave it today.
    /// </summary>
    public class LanternVitFriendInfo
    {
        public uint m_nFriendRoleID = 0;
        public string m_UserName = string.Empty;
        public int m_nGetVitNum = 0;
        public int m_nGiveVitNum = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nFriendRoleID = DataIn.GetUInt();
            m_UserName = DataIn.GetPerfixString();
            m_nGetVitNum = DataIn.GetInt();
            m_nGiveVitNum = DataIn.GetInt();
        }
    }
}
