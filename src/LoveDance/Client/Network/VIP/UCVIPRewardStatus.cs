namespace LoveDance.Client.Network.VIP
{
    /// <summary>
    /// The state of a UC VIP level's reward; None is no state yet.
    /// </summary>
    public enum UCVIPRewardStatus
    {
        None = 0,
        CantReward = 1,
        CanReward = 2,
        HaveReward = 3,
    }
}
