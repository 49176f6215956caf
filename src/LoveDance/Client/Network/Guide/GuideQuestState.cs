using LoveDance.Client.Data.Quest;

namespace LoveDance.Client.Network.Guide
{
    /// <summary>
    /// States of the guide quest (NewGuideData.m_GuideQuestState) that steps of the guide wait for:
    /// at GUIDE_HEADICON the quest's goal is reached and the player is led to the head icon to take
    /// the reward.
    /// </summary>
    public enum GuideQuestState
    {
        GUIDE_HEADICON = (int)QuestState.Qs_End,
    }
}
