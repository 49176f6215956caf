using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Charge
{
	/// <summary>
	/// Recharge: the reward rules of a recharge and of the first recharge (each loaded once), the
	/// items the first recharge gives, and whether this device may not recharge.
	/// </summary>
	public static class ChargeData
	{
		public static bool RechargeBlacklist = false;
		public static bool InitRewardRuleFlag = false;
		public static bool InitFirstRewardRuleFlag = false;
		public static List<ChargeRuleInfo> ChargeRewardRuleList = new List<ChargeRuleInfo>();
		public static List<ChargeRuleInfo> FirstChargeRewardRuleList = new List<ChargeRuleInfo>();
		public static List<RewardItemElem> FirstChargeRewardsList = new List<RewardItemElem>();

		/// <summary>
		/// The first recharge gives diamonds when a rule of it has a diamond ratio.
		/// </summary>
		public static bool McoinRewardFlag
		{
			get { return FirstChargeRewardRuleList.Exists(r => r.m_nChargeMcoinRatio > 0); }
		}

		public static bool MoneyRewardFlag
		{
			get { return FirstChargeRewardRuleList.Exists(r => r.m_nChargeMoneyRatio > 0); }
		}

		public static void SerializeChargeRewardRules(List<ChargeRuleInfo> rules)
		{
			ChargeRewardRuleList = rules;
			InitRewardRuleFlag = true;
		}

		public static void SerializeFirstChargeRewardRules(List<ChargeRuleInfo> rules)
		{
			FirstChargeRewardRuleList = rules;
			InitFirstRewardRuleFlag = true;
		}

		public static void ClearChargeCache()
		{
			RechargeBlacklist = false;
			InitRewardRuleFlag = false;
			InitFirstRewardRuleFlag = false;
			ChargeRewardRuleList = new List<ChargeRuleInfo>();
			FirstChargeRewardRuleList = new List<ChargeRuleInfo>();
			FirstChargeRewardsList = new List<RewardItemElem>();
		}
	}
}
