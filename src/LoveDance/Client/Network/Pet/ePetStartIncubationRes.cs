namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to putting an egg in the incubator.
    /// </summary>
    public enum ePetStartIncubationRes : byte
    {
        ePetStartIncubationRes_Success = 0,
        ePetStartIncubationRes_NotFoundItem,
        ePetStartIncubationRes_IsNotEgg,
        ePetStartIncubationRes_IncubatorLevelTooLow,
        ePetStartIncubationRes_NotEnoughMoney,
        ePetStartIncubationRes_Incubating,
    }
}
