using LoveDance.Client.Data.Quest;

namespace LoveDance.Client.Logic.NewGuide
{
    /// <summary>
    /// The states of the guide quest (NewGuideData.m_GuideQuestState) the guide waits for.
    /// </summary>
    public enum NewGuideQuestState
    {
        AcceptQuest = (int)QuestState.Qs_Accept,
    }
}
