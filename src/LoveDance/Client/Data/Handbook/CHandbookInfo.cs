using System.Collections.Generic;

namespace LoveDance.Client.Data.Handbook
{
    /// <summary>
    /// One entry of the clothes handbook (HandbookInfoMgr).
    /// </summary>
    public class CHandbookInfo
    {
        public uint ID = 0;
        public uint mItemType = 0;
        /// <summary>
        /// The cloth effect level the entry is filtered and sorted by.
        /// </summary>
        public int mEffectLevel = 0;
        /// <summary>
        /// Ids of the handbook tags (HandbookInfoMgr.GetHandbookTagName).
        /// </summary>
        public List<uint> mListTag = new List<uint>();
        /// <summary>
        /// How the item is obtained, shown as is.
        /// </summary>
        public string mStrGetWay = string.Empty;
        /// <summary>
        /// Item types recommended to wear with it.
        /// </summary>
        public List<uint> mListRecommendedGroups = new List<uint>();
    }
}
