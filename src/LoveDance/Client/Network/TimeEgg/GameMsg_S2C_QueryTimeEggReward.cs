using System.Collections.Generic;

namespace LoveDance.Client.Network.TimeEgg
{
	/// <summary>
	/// What opening a time egg gives: the fixed items and diamonds, the extra ones for opening it
	/// together, and the title and text of its rules.
	/// </summary>
	public class GameMsg_S2C_QueryTimeEggReward : GameMsgBase
	{
		public List<RewardItemElem> m_FixedRewardList = new List<RewardItemElem>();
		public int m_nFixedMoney = 0;
		public List<RewardItemElem> m_ExtraRewardList = new List<RewardItemElem>();
		public int m_nExtraMoney = 0;
		public string m_strHelpTitle = string.Empty;
		public string m_strHelpContent = string.Empty;

		public GameMsg_S2C_QueryTimeEggReward()
			: base((int)GameMsgType.MSG_S2C_QueryTimeEggReward)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			DecodeItems(DataIn, m_FixedRewardList);
			m_nFixedMoney = DataIn.GetInt();
			DecodeItems(DataIn, m_ExtraRewardList);
			m_nExtraMoney = DataIn.GetInt();
			m_strHelpTitle = DataIn.GetPerfixString();
			m_strHelpContent = DataIn.GetPerfixString();

			return true;
		}

		private static void DecodeItems(NetReadBuffer DataIn, List<RewardItemElem> list)
		{
			list.Clear();
			ushort count = DataIn.GetUShort();
			for (int i = 0; i < count; i++)
			{
				RewardItemElem item = new RewardItemElem();
				item.doDecode(DataIn);
				list.Add(item);
			}
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_QueryTimeEggReward();
		}
	}
}
