/*
 * Loads song mode rows into a dictionary keyed by their byte mode id and serves lookups. Each
 * parse clears the dictionary and reads all four columns of a row before checking the id. Rows
 * with id 0 are skipped with a logged error, and a later duplicate replaces the earlier row.
 */
using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Data.Model;
using UnityEngine;

namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// The song mode table, res/Data/Model.txt, columns: ModelID (a SongMode), ModelName, ChooseMusicIcon,
    /// ChooseMusicAtlas (the atlas holding the icon as a sprite; empty when none).
    /// </summary>
    public static class ModelDataMgr
    {
        private static readonly Dictionary<byte, CModelInfo> s_Models = new Dictionary<byte, CModelInfo>();

        public static void ParseModelData(Stream stream)
        {
            s_Models.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    CModelInfo info = new CModelInfo();
                    info.m_nModelID = file.ReadByte("ModelID");
                    info.m_strModelName = file.ReadString("ModelName");
                    info.m_strChooseMusicIcon = file.ReadString("ChooseMusicIcon");
                    info.m_strChooseMusicAtlas = file.ReadString("ChooseMusicAtlas");
                    if (info.m_nModelID == 0)
                    {
                        Debug.LogError("ModelDataMgr: bad mode id in row " + file.RowNumber);
                        continue;
                    }
                    s_Models[info.m_nModelID] = info;
                }
            }
        }

        public static CModelInfo GetModelByID(byte modelID)
        {
            CModelInfo info;
            // A miss leaves info null, so GetModelByID returns null for an id not in the table or
            // rejected as 0.
            s_Models.TryGetValue(modelID, out info);
            return info;
        }
    }
}
