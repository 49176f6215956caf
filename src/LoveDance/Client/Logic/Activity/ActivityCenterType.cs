namespace LoveDance.Client.Logic.Activity
{
    /// <summary>
    /// The pages of the activity center, sent to it as a byte.
    /// </summary>
    public enum ActivityCenterType : byte
    {
        OnlineReward = 1,
    }
}
