/*
 * Loads lantern story NPCs into a dictionary keyed by their byte id and looks them up.
 * ParseLanternNpcData clears the dictionary first and skips rows whose id is 0 with a logged
 * error. A later row with the same id replaces an earlier one.
 */
using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Data.Lantern;
using UnityEngine;

namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// The lantern story NPC table, res/Data/LanternNpc.txt, columns: NpcID, NpcName, NpcSex.
    /// </summary>
    public static class LanternMgr
    {
        private static readonly Dictionary<byte, LanternNpcData> s_Npcs = new Dictionary<byte, LanternNpcData>();

        public static void ParseLanternNpcData(Stream stream)
        {
            s_Npcs.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    LanternNpcData npc = new LanternNpcData();
                    npc.m_NpcID = file.ReadByte("NpcID");
                    npc.m_NpcName = file.ReadString("NpcName");
                    npc.m_NpcSex = file.ReadByte("NpcSex");
                    if (npc.m_NpcID == 0)
                    {
                        Debug.LogError("LanternMgr: bad npc id in row " + file.RowNumber);
                        continue;
                    }
                    s_Npcs[npc.m_NpcID] = npc;
                }
            }
        }

        public static LanternNpcData GetLanternNpcInfoByID(byte npcID)
        {
            LanternNpcData npc;
            // TryGetValue sets npc to null on a miss, so an unknown id, including 0, returns null.
            s_Npcs.TryGetValue(npcID, out npc);
            return npc;
        }
    }
}
