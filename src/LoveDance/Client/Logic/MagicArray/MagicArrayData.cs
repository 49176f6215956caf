/*
 * Static cache of the magic-array configuration, its exchange list and the index offered for a
 * free call. SerializeMagicArrayConfig rebuilds the index-keyed dictionary and recomputes
 * m_nCurFreeCallIndex. UpdateCDTime counts each entry's free-chance cooldown down, and
 * CheckFreeCallIndex and HasFreeCall feed indexes whose cooldown has run out into
 * SetFreeCallIndex, which keeps the lowest. m_nCurFreeCallIndex uses 0 to mean no index is held.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.MagicArray;

namespace LoveDance.Client.Logic.MagicArray
{
    public class MagicArrayData
    {
        /// <summary>
        /// Keyed by MagicArrayInfo.m_nIndex; when a sync repeats an index only the first entry is
        /// kept.
        /// </summary>
        private static Dictionary<ushort, MagicArrayInfo> m_DicMagicArray = new Dictionary<ushort, MagicArrayInfo>();
        /// <summary>
        /// 0 means none held; otherwise the lowest index seen with a finished cooldown.
        /// </summary>
        public static ushort m_nCurFreeCallIndex = 0;

        public static byte m_nExchangeMoneyType = 0;
        public static int m_nExchangeMoneyCount = 0;
        public static uint m_nExchangeItemID = 0;
        /// <summary>
        /// Null until the first exchange sync; GetExchangListBytePage reads its Count, so it needs
        /// that sync first.
        /// </summary>
        public static List<MagicArrayExchangeInfo> m_ListExchangeInfo = null;
        
        public static void SerializeMagicArrayExchange(uint itemID, List<MagicArrayExchangeInfo> exchangeList)
        {
            m_nExchangeItemID = itemID;
            m_ListExchangeInfo = exchangeList; 
        }

        public static void SerializeMagicArrayConfig(byte moneyType, int moneyCount, List<MagicArrayInfo> infoList)
        {
            m_nExchangeMoneyType = moneyType;
            m_nExchangeMoneyCount = moneyCount;
            // Clearing first makes each config sync a full replacement; null entries and repeated
            // indexes are dropped.
            m_DicMagicArray.Clear();
            for (int i = 0; i < infoList.Count; ++i)
            {
                MagicArrayInfo info = infoList[i];
                if(info != null && !m_DicMagicArray.ContainsKey(info.m_nIndex))
                {
                    m_DicMagicArray.Add(info.m_nIndex, info);
                }
            }

            // Reset before the recheck because SetFreeCallIndex only lowers a held index and would
            // otherwise keep one from the old config.
            m_nCurFreeCallIndex = 0;
            CheckFreeCallIndex();
        }

        /// <summary>
        /// Every magic array, by index.
        /// </summary>
        public static List<MagicArrayInfo> GetMagicArrayList()
        {
            List<MagicArrayInfo> list = new List<MagicArrayInfo>(m_DicMagicArray.Values);
            // Sorted by ascending index because dictionary order is not guaranteed; the comparer
            // reads each entry, which works since null entries were skipped on insert.
            list.Sort(delegate(MagicArrayInfo a, MagicArrayInfo b) { return a.m_nIndex.CompareTo(b.m_nIndex); });
            return list;
        }

        public static MagicArrayInfo GetMagicArrayInfoByIndex(ushort index)
        {
            MagicArrayInfo castInfo = null;
            if (m_DicMagicArray.ContainsKey(index))
            {
                castInfo = m_DicMagicArray[index];
            }

            return castInfo;
        }

        public static void UpdateCDTime(float elapsedTime)
        {
            foreach (MagicArrayInfo info in m_DicMagicArray.Values)
            {
                // Entries already at 0 are skipped; e.g. 3.2 with 5.0 elapsed becomes -1.8,
                // clamped to 0. Reaching 0 here does not set m_nCurFreeCallIndex;
                // CheckFreeCallIndex or HasFreeCall picks it up later.
                if(info != null && info.m_nFreeChanceCD > 0)
                {
                    info.m_nFreeChanceCD -= elapsedTime;
                    if (info.m_nFreeChanceCD < 0)
                    {
                        info.m_nFreeChanceCD = 0;
                    }
                }
            }
        }

        public static void SetFreeCallIndex(ushort index)
        {
            // Keeps the lowest index offered: a value is taken when none is held or when it is not
            // above the current one. E.g. with 5 held, 3 replaces it and 7 is ignored; passing 0
            // sets it back to none.
            if (m_nCurFreeCallIndex == 0 || index <= m_nCurFreeCallIndex)
            {
                m_nCurFreeCallIndex = index;
            }
        }

        public static void CheckFreeCallIndex()
        {
            // Only adds candidates and never clears a held index, so callers reset
            // m_nCurFreeCallIndex to 0 first when the old one may no longer be free.
            foreach (MagicArrayInfo info in m_DicMagicArray.Values)
            {
                if(info != null && info.m_nFreeChanceCD <= 0)
                {
                    SetFreeCallIndex(info.m_nIndex);
                }
            }
        }

        /// <summary>
        /// Besides answering, it updates m_nCurFreeCallIndex from ready entries. It returns true if
        /// any entry's cooldown is finished or an index is still held from an earlier notice, even
        /// while that entry is cooling down.
        /// </summary>
        public static bool HasFreeCall()
        {
            bool hasFreeCall = false;

            foreach (MagicArrayInfo info in m_DicMagicArray.Values)
            {
                if (info != null && info.m_nFreeChanceCD <= 0)
                {
                    hasFreeCall = true;
                    SetFreeCallIndex(info.m_nIndex);
                }
            }

            if(m_nCurFreeCallIndex != 0)
            {
                hasFreeCall = true;
            }

            return hasFreeCall;
        }

        /// <summary>
        /// Looks only at this entry's cooldown, not at m_nCurFreeCallIndex; an unknown index gives
        /// false.
        /// </summary>
        public static bool HasFreeCallByIndex(ushort index)
        {
            bool hasFreeCall = false;
            MagicArrayInfo castInfo = null;
            if (m_DicMagicArray.ContainsKey(index))
            {
                castInfo = m_DicMagicArray[index];
            }
            if (castInfo != null && castInfo.m_nFreeChanceCD <= 0)
            {
                hasFreeCall = true;
            }
            return hasFreeCall;
        }

        /// <summary>
        /// Zero-based pages of count items; the page total rounds up and is at least 1, and a page
        /// past the end is pulled back to the last one. E.g. 11 items with count 5 gives 3 pages,
        /// and page 4 becomes 2, returning only item 10. Expects count above zero.
        /// </summary>
        public static List<MagicArrayExchangeInfo> GetExchangListBytePage(int page, int count)
        {
            List<MagicArrayExchangeInfo> infos = new List<MagicArrayExchangeInfo>();
            int allCount = m_ListExchangeInfo.Count;
            int pageCount = allCount / count;
            if (allCount % count > 0)
            {
                pageCount++;
            }
            if(pageCount == 0)
            {
                pageCount = 1;
            }
            if(page >= pageCount)
            {
                page = pageCount - 1;
            }
            for(int i = page * count; i < page * count + count; ++i)
            {
                if(i >= 0 && i < allCount)
                {
                    infos.Add(m_ListExchangeInfo[i]);
                }
                else
                {
                    // Stops at the first index outside the list; an empty list, or a negative page
                    // that starts i below 0, yields an empty result.
                    break;
                }
            }
            return infos;
        }
    }
}
