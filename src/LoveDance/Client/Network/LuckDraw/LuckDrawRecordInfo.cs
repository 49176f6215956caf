using LoveDance.Client.Network;

namespace LoveDance.Client.Network.LuckDraw
{
    /// <summary>
    /// A line of the wheel's record: who drew what. m_nVipLevel 0 is no VIP.
    /// </summary>
    public class LuckDrawRecordInfo
    {
        public byte m_nVipLevel = 0;
        public string m_RoleName = string.Empty;
        public LuckDrawPrizeBase m_PrizeItem = null;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nVipLevel = DataIn.GetByte();
            m_RoleName = DataIn.GetPerfixString();
            m_PrizeItem = LuckDrawPrizeBase.CreatePrize(DataIn);
        }
    }
}
