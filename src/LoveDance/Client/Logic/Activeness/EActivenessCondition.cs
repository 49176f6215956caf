namespace LoveDance.Client.Logic.Activeness
{
    /// <summary>
    /// The daily tasks that earn activeness points; the tips text of each is "Activeness_" and its
    /// name. None and Max are bounds, never a task.
    /// </summary>
    public enum EActivenessCondition
    {
        None = 0,
        CheckIn,
        MatchMusic,
        DiffModeMusic,
        Quest,
        RewardVip,
        Stage,
        Share,
        Max,
    }
}
