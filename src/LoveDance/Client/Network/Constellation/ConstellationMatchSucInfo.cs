namespace LoveDance.Client.Network.Constellation
{
    /// <summary>
    /// The partner the constellation match found: who, its level and constellation, how well the two
    /// match (percent) and its wish.
    /// </summary>
    public class ConstellationMatchSucInfo
    {
        public uint m_nRoleID = 0;
        public string m_strRoleName = string.Empty;
        public ushort m_nLevel = 0;
        public byte m_nConstellation = 0;
        public int m_nMatchRate = 0;
        public string m_strWishWords = string.Empty;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nLevel = DataIn.GetUShort();
            m_nConstellation = DataIn.GetByte();
            m_nMatchRate = DataIn.GetInt();
            m_strWishWords = DataIn.GetPerfixString();
        }
    }
}
