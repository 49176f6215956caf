namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to speeding up a hatching egg.
    /// </summary>
    public enum ePetIncubationSpeedUpRes : byte
    {
        ePetIncubationSpeedUpRes_Success = 0,
        ePetIncubationSpeedUpRes_NoEgg,
        ePetIncubationSpeedUpRes_NotEnoughMoney,
    }
}
