namespace LoveDance.Client.Network.MagicArray
{
    /// <summary>
    /// One reward of a call; m_bIsSpecial marks a rare one.
    /// </summary>
    public class MagicArrayRewardInfo
    {
        public RewardItemElem m_RewardItem = new RewardItemElem();
        public bool m_bIsSpecial = false;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_RewardItem.doDecode(DataIn);
            m_bIsSpecial = DataIn.GetBool();
        }
    }
}
