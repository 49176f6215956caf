/*
 * Static cache of the player's activeness state: the day and total activeness counters, the
 * activeness items keyed by condition and the rewards keyed by index. GetActivenessDataRes
 * rebuilds the whole cache from a server data response. It clears the old entries, adds each item
 * and reward, and sums item values into TotalActiveness. GetActivenessRewardRes marks a single
 * reward as received when the server reports success. Lookups return null for unknown keys, and
 * the list getters return fresh copies of the values in ascending key order.
 */
using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Activity;
using UnityEngine;

namespace LoveDance.Client.Logic.Activeness
{
    public class ActivenessData
    {
        public static ushort DayActiveness { get; set; }
        public static uint TotalActiveness { get; set; }
        public static bool HasOpenActiveness { get; set; }


        #region	Variable @@PUBLIC
        /// <summary>
        /// Keyed by condition, so at most one item per condition, and the values are enumerated in
        /// the enum's order.
        /// </summary>
        static SortedList<EActivenessCondition, ActivenessItemInfo> m_activenessItemsList = new SortedList<EActivenessCondition, ActivenessItemInfo>();
        /// <summary>
        /// Keyed by reward index, so the value lists come out in ascending index order.
        /// </summary>
        static SortedList<ushort, ActivenessRewardInfo> m_activenessRewardsList = new SortedList<ushort, ActivenessRewardInfo>();
       #endregion

        #region Interface @@PUBLIC

        public static List<ActivenessItemInfo> GetActivenessItemsList()
        {
            // Builds a new list on each call, so adding or removing entries in it leaves the cache
            // unchanged, though the item objects themselves are shared.
            return new List<ActivenessItemInfo>(m_activenessItemsList.Values);
        }

        public static int GetActivenessItemsCount()
        {
            return m_activenessItemsList.Count;
        }

        public static List<ActivenessRewardInfo> GetActivenessRewardsList()
        {
            return new List<ActivenessRewardInfo>(m_activenessRewardsList.Values);
        }

        public static int GetActivenessRewardsCount()
        {
            return m_activenessRewardsList.Count;
        }

	    /// <summary>
	    /// Rejects null, a condition that is already present, and the None and Max conditions. Each
	    /// rejection logs an error and returns false, so the first item stored for a condition is
	    /// kept.
	    /// </summary>
	    public static bool AddActivenessItem(ActivenessItemInfo activenessItemInfo){
	        if (activenessItemInfo == null || HasActivenessItem(activenessItemInfo.Condition))
	        {
	            Debug.LogError("Add ActivenessItem Error!");
                return false;
	        }
            if (activenessItemInfo.Condition == EActivenessCondition.None || activenessItemInfo.Condition == EActivenessCondition.Max)
            {
                Debug.LogError("Add ActivenessItem Error!");
                return false;
            }
	        m_activenessItemsList.Add(activenessItemInfo.Condition, activenessItemInfo);
	        return true;
	    }

	    public static bool AddActivenessRewardItem(ActivenessRewardInfo rewardInfo){
	        // A repeated index is rejected, so the first reward stored under an index is kept.
	        if (rewardInfo == null || HasRewardItem(rewardInfo.Index))
	        {
	            Debug.LogError("Add ActivenessRewardItem Error!");
	            return false;
	        }
	        m_activenessRewardsList.Add(rewardInfo.Index, rewardInfo);
	        return true;
	    }

        public static bool ResetRewardItemStatus(ushort rewardIndex, bool status)
        {
            if (!HasRewardItem(rewardIndex))
            {
                Debug.LogError("ResetRewardItemStatus Error : Invalid reward index.");
                return false;
            }

            // Changes the stored object in place, so any reference already taken from
            // GetRewardByIndex or GetActivenessRewardsList shows the new status.
            var rewardItem = m_activenessRewardsList[rewardIndex];
            rewardItem.Recived = status;

            return true;
        }

        public static bool HasRewardItem(ushort rewardIndex)
        {
            return m_activenessRewardsList.ContainsKey(rewardIndex);
        }

        public static bool HasActivenessItem(EActivenessCondition condition)
        {
            return m_activenessItemsList.ContainsKey(condition);
        }

		public static ActivenessRewardInfo GetRewardByIndex(ushort rewardIndex){
		    if (HasRewardItem(rewardIndex))
			{
				return m_activenessRewardsList[rewardIndex];
			}
			return null;
		}

		public static ActivenessItemInfo GetActivenessItemByCondition(EActivenessCondition condition)
		{
		    if (HasActivenessItem(condition))
		    {
		        return m_activenessItemsList[condition];
		    }
			return null;
		}

        public static void ClearActivenessAllCache()
        {
            // Unlike ClearActivenessCache, this also turns off HasOpenActiveness.
            HasOpenActiveness = false;
            ClearActivenessCache();
        }
        #endregion Interface @@PUBLIC




        #region Interface @@PRIVATE
        public static void ClearActivenessCache()
		{
			m_activenessItemsList.Clear();
			m_activenessRewardsList.Clear();
		    DayActiveness = 0;
		    TotalActiveness = 0;
		}

		public static void GetActivenessDataRes(GameMsg_S2C_GetActivenessDataRes dataRes)
		{
            if (dataRes == null)
            {
                Debug.LogError("GetActivenessDataRes : GameMsg_S2C_GetActivenessDataRes is null !!");
                return;
            }

            // Clearing first makes a repeated response replace the cache. Without it, every item
            // would be rejected as a duplicate and the total would double.
            ClearActivenessCache();

		    DayActiveness = dataRes.DayActiveness;

			for(int i = 0; i < dataRes.ActivenessList.Count; i++)
			{
				AddActivenessItem(dataRes.ActivenessList[i]);
                // Summed for every entry, even one that AddActivenessItem rejected. For example,
                // values 10 and 20 give 30 even if both share a condition and only the first is
                // stored.
                TotalActiveness += dataRes.ActivenessList[i].ActivenessValue;
			}

			for (int i = 0; i < dataRes.RewardList.Count; i++)
			{
				AddActivenessRewardItem(dataRes.RewardList[i]);
			}
		}

        public static void GetActivenessRewardRes(GameMsg_S2C_GetActivenessRewardRes rewardRes)
        {
            if (rewardRes == null)
            {
                Debug.LogError("GetActivenessRewardRes : GameMsg_S2C_GetActivenessRewardRes is null !!");
                return;
            }
            // request to get activeness reward is failed.
            if (!string.IsNullOrEmpty(rewardRes.Error) || rewardRes.Result == false)
            {
                return;
            }
            // An index not in the cache only logs an error, and nothing else changes.
            ResetRewardItemStatus(rewardRes.Index, true);
        }
        #endregion Interface @@PRIVATE

    }
}
