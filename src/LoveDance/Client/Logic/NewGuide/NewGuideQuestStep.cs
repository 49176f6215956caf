namespace LoveDance.Client.Logic.NewGuide
{
    /// <summary>
    /// The steps of the guide quest (NewGuideData.m_GuideQuestState); at the end the guide is done.
    /// </summary>
    public enum NewGuideQuestStep
    {
        GuideQuestStepEnd = 4,
    }
}
