public static partial class RoomData
{
    /// <summary>
    /// The reward of the song ended, shown with the results; null when none came.
    /// </summary>
    public static RewardWndParam RoomEndReward = null;
}
