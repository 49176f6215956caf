using System.Collections.Generic;

namespace LoveDance.Client.Network
{
	/// <summary>
	/// What the time egg reward window shows: how it was opened, with whom (name, role id), the
	/// diamonds and items won, and the gift the partner put in.
	/// </summary>
	public class TimeEggRewardWndParam
	{
		public OpenEggType m_type = OpenEggType.OpenAlone;
		public string m_str = string.Empty;
		public int m_money = 0;
		public uint m_CoupleId = 0;
		public List<RewardItemElem> m_rewards = new List<RewardItemElem>();
		public List<RewardItemElem> m_extraRewards = new List<RewardItemElem>();
	}
}
