namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to opening a hatched egg.
    /// </summary>
    public enum ePetOpenEggRes : byte
    {
        ePetOpenEggRes_Success = 0,
        ePetOpenEggRes_NoEgg,
        ePetOpenEggRes_NotFinished,
        ePetOpenEggRes_NoPlace,
    }
}
