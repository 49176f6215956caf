namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// A member's position in the group; a higher value ranks higher.
    /// </summary>
    public enum DanceGroupTitle : uint
    {
        Member = 1,
        Elite = 2,
        Vice_Leader = 3,
        Leader = 4,
    }
}
