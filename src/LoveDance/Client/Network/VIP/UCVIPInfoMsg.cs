namespace LoveDance.Client.Network.VIP
{
    /// <summary>
    /// A UC VIP level and its reward state (a UCVIPRewardStatus) as the state reply carries them.
    /// </summary>
    public class UCVIPInfoMsg
    {
        public int mLevel = 0;
        public byte mStatus = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            mLevel = DataIn.GetInt();
            mStatus = DataIn.GetByte();
        }
    }
}
