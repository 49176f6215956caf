using LoveDance.Client.Data.Quest;

namespace LoveDance.Client.Logic.NewGuide
{
    /// <summary>
    /// The guide quest's progress as the guide arrows compare NewGuideData.m_GuideQuestState: below
    /// RUNNING the quest isn't being done yet.
    /// </summary>
    public enum NewGuideState
    {
        RUNNING = (int)QuestState.Doing,
    }
}
