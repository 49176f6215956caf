namespace LoveDance.Client.Network
{
    /// <summary>
    /// An item of a reward or price: the item, how many, and its time of use in seconds.
    /// </summary>
    public class RewardItemElem
    {
        public uint m_nItemID = 0;
        public ushort m_nCount = 0;
        /// <summary>
        /// Seconds of use; 0 or less: for ever.
        /// </summary>
        public int m_nMatune = 0;

        public RewardItemElem()
        {
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nItemID = DataIn.GetUInt();
            m_nCount = DataIn.GetUShort();
            m_nMatune = DataIn.GetInt();
        }
    }
}
