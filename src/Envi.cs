/// <summary>
/// Ids of the client's environment that the server counts.
/// </summary>
public static class Envi
{
    /// <summary>
    /// What the player did that a daily quest counts, broadcast as "QuestFunction".
    /// </summary>
    public enum DailyQuestClickType : uint
    {
        SocialShare = 18,
    }
}
