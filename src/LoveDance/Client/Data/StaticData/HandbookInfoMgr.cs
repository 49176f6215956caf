using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Data.Handbook;
using UnityEngine;

namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// The handbook tables: res/Data/Handbook.txt (columns ID, ItemType, EffectLevel, Tags,
    /// GetWay, Recommended; Tags and Recommended are lists separated by '|') and
    /// res/Data/HandbookTag.txt (columns ID, Name).
    /// </summary>
    public static class HandbookInfoMgr
    {
        private static readonly List<CHandbookInfo> s_Handbook = new List<CHandbookInfo>();
        private static readonly Dictionary<uint, CHandbookInfo> s_HandbookByID = new Dictionary<uint, CHandbookInfo>();
        private static readonly Dictionary<uint, string> s_TagNames = new Dictionary<uint, string>();

        /// <summary>
        /// Every entry in the table's order.
        /// </summary>
        public static List<CHandbookInfo> ListHandbookInfo
        {
            get { return s_Handbook; }
        }

        public static void ParseHandbookData(Stream stream)
        {
            s_Handbook.Clear();
            s_HandbookByID.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    CHandbookInfo info = new CHandbookInfo();
                    info.ID = file.ReadUInt("ID");
                    info.mItemType = file.ReadUInt("ItemType");
                    info.mEffectLevel = file.ReadInt("EffectLevel");
                    info.mListTag = file.ReadUIntList("Tags");
                    info.mStrGetWay = file.ReadString("GetWay");
                    info.mListRecommendedGroups = file.ReadUIntList("Recommended");
                    if (info.ID == 0 || s_HandbookByID.ContainsKey(info.ID))
                    {
                        Debug.LogError("HandbookInfoMgr: bad or repeated handbook id in row " + file.RowNumber);
                        continue;
                    }
                    s_Handbook.Add(info);
                    s_HandbookByID.Add(info.ID, info);
                }
            }
        }

        public static void ParseHandbookTagData(Stream stream)
        {
            s_TagNames.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    s_TagNames[file.ReadUInt("ID")] = file.ReadString("Name");
                }
            }
        }

        /// <summary>
        /// Null for an id the table lacks.
        /// </summary>
        public static CHandbookInfo GetHandBookInfo(uint id)
        {
            CHandbookInfo info;
            return s_HandbookByID.TryGetValue(id, out info) ? info : null;
        }

        /// <summary>
        /// Empty for an unknown tag, which the detail window then leaves out.
        /// </summary>
        public static string GetHandbookTagName(uint tagID)
        {
            string name;
            return s_TagNames.TryGetValue(tagID, out name) ? name : string.Empty;
        }
    }
}
