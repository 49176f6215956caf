namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to raising the incubator's level.
    /// </summary>
    public enum ePetIncubatorLevelUpRes : byte
    {
        ePetIncubatorLevelUpRes_Success = 0,
        ePetIncubatorLevelUpRes_MaxLevel,
        ePetIncubatorLevelUpRes_NotEnoughMoney,
    }
}
