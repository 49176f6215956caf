namespace LoveDance.Client.Logic.DanceGroupChallenge
{
    /// <summary>
    /// The four dancer positions of a stage.
    /// </summary>
    public enum DancerGroupPos
    {
        Player_1 = 0,
        Player_2 = 1,
        Player_3 = 2,
        Player_4 = 3,
        Player_Max = 4,
    }
}
