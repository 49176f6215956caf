namespace LoveDance.Client.Logic.Activity
{
    /// <summary>
    /// The pages of the activity center, sent to it as a byte: the ActivityType of the activity it opens on.
    /// </summary>
    public enum ActivityCenterType : byte
    {
        OnlineReward = ActivityType.OnLineTime,
    }
}
