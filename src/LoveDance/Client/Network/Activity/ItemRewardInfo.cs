namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// One step of the item activity (ItemRewardActivityInfo): the count of the activity's item the
    /// player must own.
    /// </summary>
    public class ItemRewardInfo
    {
        public int m_nTarget = 0;

        public ItemRewardInfo()
        {
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nTarget = DataIn.GetInt();
        }
    }
}
