namespace LoveDance.Client.Common
{
    /// <summary>
    /// The venue a ride is in (VehicleData's sceneID).
    /// </summary>
    public enum EVehicleRoomType
    {
        eVehicleRoomType_Wedding = 0,
        eVehicleRoomType_Amusement = 1,
        eVehicleRoomType_Room = 2,
        eVehicleRoomType_Ceremony = 3,
    }
}
