using System.Collections.Generic;
using LoveDance.Client.Network.Charge;

namespace LoveDance.Client.Logic.Charge
{
	/// <summary>
	/// The cumulative recharge activity: the player's recharge total, its reward steps, the step
	/// whose reward is next (m_nLevel) and the roles that recharged lately.
	/// </summary>
	public static class ReChargeCumulationData
	{
		public static int m_nTotalRecharge = 0;
		public static int m_nLevel = 0;
		public static List<ChargeRewardInfo> m_listRewards = new List<ChargeRewardInfo>();
		public static List<string> m_listUsers = new List<string>();

		/// <summary>
		/// The next step is the first whose reward was not taken.
		/// </summary>
		public static void SetReChargeInfo(GameMsg_S2C_GetLongActingRechargeInfo msg)
		{
			m_nTotalRecharge = msg.m_nTotalRecharge;
			m_listRewards = msg.m_listRewards;
			m_nLevel = m_listRewards.FindIndex(r => !r.m_bAlreadyGet);
			if (m_nLevel < 0)
			{
				m_nLevel = m_listRewards.Count;
			}
		}

		public static void SetReChargeUsers(GameMsg_S2C_GetLongActingRechargeBroadcast msg)
		{
			m_listUsers = msg.m_listUsers;
		}

		/// <summary>
		/// The reward of the current step was taken: the next step's is next.
		/// </summary>
		public static void AddLevel()
		{
			if (m_nLevel < m_listRewards.Count)
			{
				m_listRewards[m_nLevel].m_bAlreadyGet = true;
				m_nLevel++;
			}
		}

		public static void ClearReChargeCache()
		{
			m_nTotalRecharge = 0;
			m_nLevel = 0;
			m_listRewards = new List<ChargeRewardInfo>();
			m_listUsers = new List<string>();
		}
	}
}
