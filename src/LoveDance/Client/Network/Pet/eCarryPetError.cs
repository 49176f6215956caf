namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to carrying or putting away a pet; the tips of the others are
    /// "Pet_Infomation_CarryRes_" / "Pet_Infomation_UnloadRes_" and the number.
    /// </summary>
    public enum eCarryPetError : byte
    {
        Success = 0,
    }
}
