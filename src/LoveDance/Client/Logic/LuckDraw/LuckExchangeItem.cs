using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.LuckDraw
{
    /// <summary>
    /// An item of the wheel's exchange shop and the points it costs.
    /// </summary>
    public class LuckExchangeItem
    {
        public int m_ItemIndex = 0;
        public uint m_LwCoin = 0;
        public RewardItemElem m_LuckExchangeItem = new RewardItemElem();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_ItemIndex = DataIn.GetInt();
            m_LwCoin = DataIn.GetUInt();
            m_LuckExchangeItem.doDecode(DataIn);
        }
    }
}
