namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// What a challenge stage's target counts: the group's score, or its perfects.
    /// </summary>
    public enum SubTargetType : byte
    {
        SubTargetType_Score = 1,
        SubTargetType_Perfect = 2,
    }
}
