namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// One step of the buy-items-for-a-medal activity: bought m_nCurrentCount of m_nItemCount, and
    /// whether the medal was taken.
    /// </summary>
    public class BuyItemGotMedalRewardData
    {
        public int m_nItemCount = 0;
        public int m_nCurrentCount = 0;
        public bool m_bHasReceived = false;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nItemCount = DataIn.GetInt();
            m_nCurrentCount = DataIn.GetInt();
            m_bHasReceived = DataIn.GetBool();
        }
    }
}
