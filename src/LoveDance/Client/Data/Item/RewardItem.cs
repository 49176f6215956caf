using LoveDance.Client.Network;
using LoveDance.Client.Network.LuckDraw;

namespace LoveDance.Client.Data.Item
{
    /// <summary>
    /// A prize drawn from the wheel and the index of the wheel cell it sits on.
    /// </summary>
    public class RewardItem
    {
        public int m_RewardIndex = 0;
        public LuckDrawPrizeBase m_PrizeBase = null;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_RewardIndex = DataIn.GetInt();
            m_PrizeBase = LuckDrawPrizeBase.CreatePrize(DataIn);
        }
    }
}
