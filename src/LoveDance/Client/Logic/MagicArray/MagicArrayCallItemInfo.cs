using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.MagicArray
{
    /// <summary>
    /// An item a call may take instead of money, and how many for one and ten calls.
    /// </summary>
    public class MagicArrayCallItemInfo
    {
        public uint m_nItemType = 0;
        public int m_nItemCount = 0;
        public int m_nItemCountTen = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nItemType = DataIn.GetUInt();
            m_nItemCount = DataIn.GetInt();
            m_nItemCountTen = DataIn.GetInt();
        }
    }
}
