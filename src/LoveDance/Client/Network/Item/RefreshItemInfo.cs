using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// One slot of a batch refresh and what now lies there (an empty CItemBase when emptied).
    /// </summary>
    public class RefreshItemInfo
    {
        public ushort m_nColumn = 0;
        public ushort m_nIndex = 0;
        public CItemBase m_ItemBase = null;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_ItemBase = CItemBase.Decode(DataIn);
            m_nColumn = m_ItemBase.m_nColumn;
            m_nIndex = m_ItemBase.m_nIndex;
        }
    }
}
