using System.Collections.Generic;
using LoveDance.Client.Network.Medal;

namespace LoveDance.Client.Logic.Medal
{
    /// <summary>
    /// The medals the client knows: their descriptions (asked for by id when missing), the progress
    /// of their conditions, the handbook, the exchanges, the medal worn in each kind, the medals shown
    /// on the player's board and those completed but not yet taken (IsShowTips while any).
    /// </summary>
    public static class MedalData
    {
        private static readonly Dictionary<int, MedalInfo> s_MedalInfos = new Dictionary<int, MedalInfo>();
        private static readonly Dictionary<int, MedalConditionInfo> s_ConditionInfos = new Dictionary<int, MedalConditionInfo>();
        private static readonly List<int> s_LibraryKeys = new List<int>();
        private static readonly List<MedalExchangeInfo> s_ExchangeList = new List<MedalExchangeInfo>();
        private static readonly Dictionary<int, int> s_EquipMedals = new Dictionary<int, int>();
        private static readonly List<int> s_CompleteMedalIDs = new List<int>();

        public static List<int> ListMedalOnShow = new List<int>();
        public static bool IsShowTips = false;

        public static void AddMedalInfo(MedalInfo info)
        {
            s_MedalInfos[info.m_nMedalId] = info;
        }

        /// <summary>
        /// Null when the medal is not known yet.
        /// </summary>
        public static MedalInfo GetMedalInfo(int medalId)
        {
            MedalInfo info;
            s_MedalInfos.TryGetValue(medalId, out info);
            return info;
        }

        /// <summary>
        /// The ids among medalIds whose description is not known yet.
        /// </summary>
        public static List<int> CheckEmptyIDs(List<int> medalIds)
        {
            List<int> emptyIds = new List<int>();
            foreach (int id in medalIds)
            {
                if (!s_MedalInfos.ContainsKey(id) && !emptyIds.Contains(id))
                {
                    emptyIds.Add(id);
                }
            }
            return emptyIds;
        }

        public static void AddMedalConditionInfos(List<MedalConditionInfo> conditionInfos)
        {
            foreach (MedalConditionInfo info in conditionInfos)
            {
                s_ConditionInfos[info.m_nMedalId] = info;
            }
        }

        public static void AddMedalLibraryKeys(List<int> keys)
        {
            foreach (int key in keys)
            {
                if (!s_LibraryKeys.Contains(key))
                {
                    s_LibraryKeys.Add(key);
                }
            }
        }

        /// <summary>
        /// The ids of the medal library, in the server's order.
        /// </summary>
        public static List<int> GetLibraryKeys()
        {
            return new List<int>(s_LibraryKeys);
        }

        public static void AddMedalExchangeList(List<MedalExchangeInfo> exchangeInfos)
        {
            s_ExchangeList.Clear();
            s_ExchangeList.AddRange(exchangeInfos);
        }

        /// <summary>
        /// The medal medalId is now the one worn in its kind (0: none).
        /// </summary>
        public static void ResetEquipPos(int medalType, int medalId)
        {
            s_EquipMedals[medalType] = medalId;
        }

        /// <summary>
        /// The medal worn in the kind, 0 for none.
        /// </summary>
        public static int GetEquipMedal(int medalType)
        {
            int medalId;
            return s_EquipMedals.TryGetValue(medalType, out medalId) ? medalId : 0;
        }

        /// <summary>
        /// Whether the medal's condition is met and it waits to be taken.
        /// </summary>
        public static bool IsCompleteMedal(int medalId)
        {
            return s_CompleteMedalIDs.Contains(medalId);
        }

        public static void SetMedalHasGet(int medalId)
        {
            MedalInfo info = GetMedalInfo(medalId);
            if (info != null)
            {
                info.m_bHasGet = true;
            }
        }

        public static void SetCompleteMedalIDList(List<int> medalIds)
        {
            s_CompleteMedalIDs.Clear();
            s_CompleteMedalIDs.AddRange(medalIds);
            IsShowTips = s_CompleteMedalIDs.Count > 0;
        }

        public static void DeleteCompleteMedalID(int medalId)
        {
            s_CompleteMedalIDs.Remove(medalId);
            IsShowTips = s_CompleteMedalIDs.Count > 0;
        }

        public static void ClearAllMedalData()
        {
            s_MedalInfos.Clear();
            s_ConditionInfos.Clear();
            s_LibraryKeys.Clear();
            s_ExchangeList.Clear();
            s_EquipMedals.Clear();
            s_CompleteMedalIDs.Clear();
            ListMedalOnShow = new List<int>();
            IsShowTips = false;
        }
    }
}
