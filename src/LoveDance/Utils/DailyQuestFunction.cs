namespace LoveDance.Utils
{
    /// <summary>
    /// The functions a QuestFunction event reports as used.
    /// </summary>
    public enum DailyQuestFunction : uint
    {
        HAS_INTO_TEAM = 1,
    }
}
