namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// What can be done with a recommended player.
    /// </summary>
    public enum FriendRecommendOptionType
    {
        ViewCard,
        AddFriend,
        AddBlack,
    }
}
