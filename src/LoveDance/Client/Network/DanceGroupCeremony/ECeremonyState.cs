namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// The state of a ceremony room.
    /// </summary>
    public enum ECeremonyState : byte
    {
        State_WaitRookie = 0,
        State_Dancing = 1,
    }
}
