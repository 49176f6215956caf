namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The votes (hot value) a dancer has.
    /// </summary>
    public class PlayerHotInfo
    {
        public uint m_nRoleID = 0;
        public int m_nHotValue = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nHotValue = DataIn.GetInt();
        }
    }
}
