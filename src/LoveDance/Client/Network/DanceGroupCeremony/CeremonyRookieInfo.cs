namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// A rookie of a started ceremony: its slot and the praise it has had.
    /// </summary>
    public class CeremonyRookieInfo
    {
        public int m_nRookieIndex = 0;
        public uint m_nRoleID = 0;
        public uint m_nPraiseCount = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRookieIndex = DataIn.GetInt();
            m_nRoleID = DataIn.GetUInt();
            m_nPraiseCount = DataIn.GetUInt();
        }
    }
}
