namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// Where the ceremony of the role's own group stands.
    /// </summary>
    public enum EGroupCeremonyState : byte
    {
        State_Null = 0,
        State_Rookie = 1,
    }
}
