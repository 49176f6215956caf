namespace LoveDance.Client.Logic.NewGuide
{
    /// <summary>
    /// The guide step values the quest window compares NewGuideData.m_CurrentGuideStep with.
    /// </summary>
    public static class NewGuideStepConst
    {
        public const byte GuideNone = (byte)NewGuideStep.None;
    }
}
