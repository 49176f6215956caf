namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// Where the ceremony of the role's group stands, as the group screen shows it.
    /// </summary>
    public enum DanceGroup_Ceremony_State : byte
    {
        Ceremony_NoCeremony = 0,
        Ceremony_On = 1,
        Ceremony_AbandonSoon = 2,
    }
}
