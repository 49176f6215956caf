namespace LoveDance.Utils
{
    /// <summary>
    /// Daily quest events; the name of each is the Messenger event the quests listen to.
    /// </summary>
    public enum DailyQuestType
    {
        QuestFunction,
        QuestAddDanceGroup,
    }
}
