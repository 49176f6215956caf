/*
 * Keeps the client's time egg state in static lists: network handlers fill them and the UI reads
 * them. Serialize, SerializeCost, SerilaizeGift and LoadReward each clear their lists before
 * copying in the server's data, so every sync replaces the old data and never merges with it.
 * Update has to be called every frame so that each egg counts down. The getters return the live
 * lists themselves, so callers see later syncs. DestroyData empties the egg, cost, gift and desire
 * lists and resets the rebate. It leaves the reward lists, the money, the help texts and
 * IsRewardLoaded as they are, so loaded rewards survive it.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.TimeEgg;

namespace LoveDance.Client.Logic.TimeEgg
{
	/// <summary>
	/// The role's time eggs (counted down each frame), what making one costs, the gifts that may be
	/// put in one (with their rebate) and what opening one gives (asked once, then kept).
	/// </summary>
	public static class TimeEggData
	{
		/// <summary>
		/// Where the time egg button or window stands.
		/// </summary>
		public enum TimeEggLocation
		{
			World,
			Scene,
			Room,
		}

		private static List<TimeEggInfo> s_EggList = new List<TimeEggInfo>();
		private static List<RewardItemElem> s_CostList = new List<RewardItemElem>();
		private static List<uint> s_GiftList = new List<uint>();
		private static List<uint> s_DesireList = new List<uint>();
		private static List<RewardItemElem> s_RewardList = new List<RewardItemElem>();
		private static List<RewardItemElem> s_ExtraRewardList = new List<RewardItemElem>();

		/// <summary>
		/// Starts at 100 and DestroyData puts it back to 100. Between those, SerilaizeGift sets it
		/// to the value the server sends.
		/// </summary>
		public static uint GiftRebate = 100;
		/// <summary>
		/// Only LoadReward sets this, and nothing here clears it, so the reward query result is
		/// kept once it has arrived.
		/// </summary>
		public static bool IsRewardLoaded = false;
		public static int Money = 0;
		public static int ExtraMoney = 0;
		public static string EggTitle = string.Empty;
		public static string EggContent = string.Empty;

		public static void Serialize(GameMsg_S2C_SyncRoleTimeEggInfo msg)
		{
			s_EggList.Clear();
			s_EggList.AddRange(msg.m_EggList);
		}

		public static void SerializeCost(List<RewardItemElem> costList)
		{
			s_CostList.Clear();
			s_CostList.AddRange(costList);
		}

		public static void SerilaizeGift(AmusementActionParam_GetTimeEggGiftList param)
		{
			s_GiftList.Clear();
			s_GiftList.AddRange(param.m_GiftList);
			s_DesireList.Clear();
			s_DesireList.AddRange(param.m_DesireList);
			GiftRebate = param.m_nGiftRebate;
		}

		public static void LoadReward(GameMsg_S2C_QueryTimeEggReward msg)
		{
			s_RewardList.Clear();
			s_RewardList.AddRange(msg.m_FixedRewardList);
			Money = msg.m_nFixedMoney;
			s_ExtraRewardList.Clear();
			s_ExtraRewardList.AddRange(msg.m_ExtraRewardList);
			ExtraMoney = msg.m_nExtraMoney;
			EggTitle = msg.m_strHelpTitle;
			EggContent = msg.m_strHelpContent;
			IsRewardLoaded = true;
		}

		public static void Update(float deltaTime)
		{
			for (int i = 0; i < s_EggList.Count; i++)
			{
				s_EggList[i].Update(deltaTime);
			}
		}

		/// <summary>
		/// The egg buried in the given amusement scene, or null.
		/// </summary>
		public static TimeEggInfo GetTimeEggByID(int sceneID)
		{
			// Linear search that returns the first egg whose scene matches. If two eggs share a
			// scene, the later one is never returned.
			for (int i = 0; i < s_EggList.Count; i++)
			{
				if (s_EggList[i].m_AmusementSceneID == sceneID)
				{
					return s_EggList[i];
				}
			}
			return null;
		}

		public static List<TimeEggInfo> GetTimeEggList()
		{
			return s_EggList;
		}

		public static List<RewardItemElem> GetCostList()
		{
			return s_CostList;
		}

		public static List<uint> GetGiftList()
		{
			return s_GiftList;
		}

		public static List<uint> GetDesireList()
		{
			return s_DesireList;
		}

		public static List<RewardItemElem> GetRewardList()
		{
			return s_RewardList;
		}

		public static List<RewardItemElem> GetExtraRewardList()
		{
			return s_ExtraRewardList;
		}

		public static void DestroyData()
		{
			s_EggList.Clear();
			s_CostList.Clear();
			s_GiftList.Clear();
			s_DesireList.Clear();
			GiftRebate = 100;
		}
	}
}
