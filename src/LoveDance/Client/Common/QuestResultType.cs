namespace LoveDance.Client.Common
{
    /// <summary>
    /// Result of taking a quest's reward; anything but GetQuestRewardOk is a failure.
    /// </summary>
    public enum QuestResultType
    {
        GetQuestRewardOk = 0,
        GetQuestRewardFail = 1,
    }
}
