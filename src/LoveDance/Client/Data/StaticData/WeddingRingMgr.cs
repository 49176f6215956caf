using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Data.Couple;
using UnityEngine;

namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// The wedding ring table, res/Data/WeddingRing.txt, columns: ItemID, Intimacy, RingEffect.
    /// The rings keep the table's order, which is the order the ring list shows them in.
    /// </summary>
    public static class WeddingRingMgr
    {
        private static readonly List<WeddingRingInfo> s_Rings = new List<WeddingRingInfo>();

        public static void ParseWeddingRingData(Stream stream)
        {
            s_Rings.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    WeddingRingInfo ring = new WeddingRingInfo();
                    ring.m_nItemID = file.ReadUInt("ItemID");
                    ring.m_nIntimacy = file.ReadInt("Intimacy");
                    ring.m_RingEffectName = file.ReadString("RingEffect");
                    if (ring.m_nItemID == 0)
                    {
                        Debug.LogError("WeddingRingMgr: bad item id in row " + file.RowNumber);
                        continue;
                    }
                    s_Rings.Add(ring);
                }
            }
        }

        public static List<WeddingRingInfo> GetAllWeddingRing()
        {
            return s_Rings;
        }
    }
}
