using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.MagicArray
{
    /// <summary>
    /// One entry of the summoning array's exchange list (MagicArrayData): the item it gives for
    /// m_nCostCount of the exchange coin.
    /// </summary>
    public class MagicArrayExchangeInfo
    {
        public RewardItemElem m_ExchangeItem = new RewardItemElem();
        public uint m_nCostCount = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_ExchangeItem.doDecode(DataIn);
            m_nCostCount = DataIn.GetUInt();
        }
    }
}
