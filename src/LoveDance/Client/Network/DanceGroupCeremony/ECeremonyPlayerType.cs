namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// A player's part in a ceremony room.
    /// </summary>
    public enum ECeremonyPlayerType : byte
    {
        Null = 0,
        Applicant = 1,
        Rookie = 2,
    }
}
