namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// What the pet list is opened for: choosing the pet to carry, or a pet to improve or upgrade.
    /// </summary>
    public enum PetListType
    {
        FromCarry,
        FromImproveQuality,
        FromUpgrade,
    }
}
