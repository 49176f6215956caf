namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to entering the pet incubation room; 0 (Ok, also named Success) lets the player in.
    /// </summary>
    public enum ePetEnterIncubationRoomRes : byte
    {
        ePetEnterIncubationRoomRes_Ok = 0,
        ePetEnterIncubationRoomRes_Success = 0,
        ePetEnterIncubationRoomRes_NoPet = 1,
    }
}
