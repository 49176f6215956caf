/*
 * Keeps a static table of ranking entries keyed by each entry's Rank value, shared by all callers.
 * Serialize rebuilds the table from a received list, GetRankingDataInfo looks up one entry, and
 * ClearDatas empties the table.
 */
using System.Collections.Generic;
using LoveDance.Client.Network.Ranking;

namespace LoveDance.Client.Logic.Rank
{
    /// <summary>
    /// 排行榜数据
    /// </summary>
    public class RankingData
    {
        private static Dictionary<ushort,CRankingDataInfo> s_RankingDataInfoDic = new Dictionary<ushort, CRankingDataInfo>();

        /// <summary>
        /// 获取等级排行数据
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static CRankingDataInfo GetRankingDataInfo(ushort level)
        {
            CRankingDataInfo info = null;
            // TryGetValue leaves info null when no entry has this key, so callers get null rather
            // than an exception.
            s_RankingDataInfoDic.TryGetValue(level,out info);
            return info;
        }

        /// <summary>
        /// 数据填充
        /// </summary>
        /// <param name="infos"></param>
        public static void Serialize(List<CRankingDataInfo> infos)
        {
            // Cleared first, so entries missing from the new list do not survive.
            s_RankingDataInfoDic.Clear();
            int count = infos.Count;
            CRankingDataInfo info = null;
            for (int i = 0; i < count; i++)
            {
                info = infos[i];
                // When two entries share a Rank, the later one overwrites the earlier; ranks 1, 2,
                // 1 leave two keys, with the third entry stored under 1.
                if (!s_RankingDataInfoDic.ContainsKey(info.Rank))
                {
                    s_RankingDataInfoDic.Add(info.Rank,info);
                }
                else
                {
                    s_RankingDataInfoDic[info.Rank] = info;
                }
            }
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public static void ClearDatas()
        {
            s_RankingDataInfoDic.Clear();
        }
    }
}
