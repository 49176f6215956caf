namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// A dance group member's standing; Rookie is a new member.
    /// </summary>
    public enum EDBProperty : byte
    {
        Normal = 0,
        Rookie = 1,
    }
}
