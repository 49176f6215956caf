/*
 * Parses the vehicle table from a stream into a dictionary keyed by vehicle id, and answers
 * lookups by id or by the item type that grants a vehicle. Parsing empties the dictionary first,
 * so a second parse replaces the data rather than adding to it. Rows with id 0 or a repeated id
 * are logged and skipped, and the first row with an id wins.
 */
using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Data.Vehicle;
using UnityEngine;

namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// The vehicle table, res/Data/Vehicle.txt, columns: ID, ItemType, Name, MaxPassenger.
    /// </summary>
    public static class VehicleMgr
    {
        private static readonly Dictionary<uint, VehicleInfo> s_Vehicles = new Dictionary<uint, VehicleInfo>();

        public static void ParseVehicleData(Stream stream)
        {
            s_Vehicles.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    VehicleInfo info = new VehicleInfo();
                    info.m_nVehicleID = file.ReadUInt("ID");
                    info.m_nItemType = file.ReadUInt("ItemType");
                    info.m_strVehicleName = file.ReadString("Name");
                    info.m_nMaxPassenger = file.ReadInt("MaxPassenger");
                    // Id 0 is turned away because lookups treat 0 as no vehicle; for a repeat, the
                    // earlier row stays.
                    if (info.m_nVehicleID == 0 || s_Vehicles.ContainsKey(info.m_nVehicleID))
                    {
                        Debug.LogError("VehicleMgr: bad or repeated vehicle id in row " + file.RowNumber);
                        continue;
                    }
                    s_Vehicles.Add(info.m_nVehicleID, info);
                }
            }
        }

        /// <summary>
        /// Null for an unknown id (0 is no vehicle).
        /// </summary>
        public static VehicleInfo GetVehicleInfoByID(uint vehicleID)
        {
            VehicleInfo info;
            return s_Vehicles.TryGetValue(vehicleID, out info) ? info : null;
        }

        /// <summary>
        /// The vehicle the item gives; null for an item that gives none.
        /// </summary>
        public static VehicleInfo GetVehicleInfoByItemType(uint itemType)
        {
            // Scans every vehicle, so the cost grows with the table; when several vehicles share
            // an item type, whichever the dictionary enumerates first is returned.
            foreach (VehicleInfo info in s_Vehicles.Values)
            {
                if (info.m_nItemType == itemType)
                {
                    return info;
                }
            }
            return null;
        }
    }
}
