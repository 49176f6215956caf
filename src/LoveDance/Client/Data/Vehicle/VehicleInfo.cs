namespace LoveDance.Client.Data.Vehicle
{
    /// <summary>
    /// One vehicle of the vehicle table (VehicleMgr); the item m_nItemType gives it.
    /// </summary>
    public class VehicleInfo
    {
        public uint m_nVehicleID = 0;
        public uint m_nItemType = 0;
        public string m_strVehicleName = string.Empty;
        /// <summary>
        /// Riders including the owner; more than 1 lets others ride along.
        /// </summary>
        public int m_nMaxPassenger = 1;
    }
}
