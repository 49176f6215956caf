namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// An entry of the dance group shop: m_nItemCount of item m_nItemType for m_nContribution
    /// contribution, at most m_nLimitCount times (0: no limit); m_nUseCount is how often the role
    /// has already taken it.
    /// </summary>
    public class DanceGroupShopItemInfo
    {
        public uint m_nId = 0;
        public uint m_nItemType = 0;
        public ushort m_nItemCount = 0;
        public uint m_nContribution = 0;
        public ushort m_nLimitCount = 0;
        public ushort m_nUseCount = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nId = DataIn.GetUInt();
            m_nItemType = DataIn.GetUInt();
            m_nItemCount = DataIn.GetUShort();
            m_nContribution = DataIn.GetUInt();
            m_nLimitCount = DataIn.GetUShort();
            m_nUseCount = DataIn.GetUShort();
        }
    }
}
