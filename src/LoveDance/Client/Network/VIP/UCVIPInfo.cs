using System.Collections.Generic;

namespace LoveDance.Client.Network.VIP
{
    /// <summary>
    /// A UC VIP level: its reward state and, once asked for, its rewards and the lowest level they need.
    /// </summary>
    public class UCVIPInfo
    {
        public int mLevel = 0;
        public UCVIPRewardStatus mStatus = UCVIPRewardStatus.None;
        public int mLowLevel = 0;
        public List<RewardItemElem> mRewardItems = null;
    }
}
