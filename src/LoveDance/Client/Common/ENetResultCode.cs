namespace LoveDance.Client.Common
{
    /// <summary>
    /// Why the server refused a lantern request (stamina from a friend, a sweep), as a ushort.
    /// </summary>
    public enum ENetResultCode : ushort
    {
        NET_RESULT_SUCCESS = 0,
        NET_RESULT_LIMIT_MAX = 1,       // today's stamina from friends is all taken
        NET_RESULT_STORAGE_MAX = 2,     // the stamina store is full
        NET_RESULT_VIT_NOT_ENOUGH = 3,  // the friend has no stamina to give
        NET_RESULT_SWEEP_COUNT = 4,     // the stage has no sweeps left today
    }
}
