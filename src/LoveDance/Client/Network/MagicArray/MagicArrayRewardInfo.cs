namespace LoveDance.Client.Network.MagicArray
{
    /// <summary>
    /// One reward of a call.
    /// </summary>
    public class MagicArrayRewardInfo
    {
        public RewardItemElem m_RewardItem = new RewardItemElem();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_RewardItem.doDecode(DataIn);
        }
    }
}
