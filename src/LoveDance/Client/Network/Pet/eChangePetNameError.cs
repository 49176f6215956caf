namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to renaming a pet; 4 is too little money, the tips of the others are
    /// "Pet_Infomation_ChangeNameRes_" and the number.
    /// </summary>
    public enum eChangePetNameError : byte
    {
        Success = 0,
        NotEnoughMoney = 4,
    }
}
