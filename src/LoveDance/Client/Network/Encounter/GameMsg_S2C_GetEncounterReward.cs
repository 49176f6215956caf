/*
 * Decodes two lists in turn, photo spots then rewards. Each is a ushort count followed by that
 * many records that decode themselves.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Encounter
{
	/// <summary>
	/// The encounter is over: its photo spots and what it gives.
	/// </summary>
	public class GameMsg_S2C_GetEncounterReward : GameMsgBase
	{
		public List<EncounterPhotoInfo> m_EncounterPhotoInfoList = new List<EncounterPhotoInfo>();
		public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

		public GameMsg_S2C_GetEncounterReward()
			: base((int)GameMsgType.MSG_S2C_GetEncounterReward)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Both lists are cleared before filling, so a reused instance holds only the latest
			// message. A count of 0 leaves a list empty.
			m_EncounterPhotoInfoList.Clear();
			ushort count = DataIn.GetUShort();
			for (int i = 0; i < count; i++)
			{
				EncounterPhotoInfo info = new EncounterPhotoInfo();
				info.doDecode(DataIn);
				m_EncounterPhotoInfoList.Add(info);
			}
			m_RewardList.Clear();
			// The count variable is reused here and is read only after every photo record has been
			// consumed.
			count = DataIn.GetUShort();
			for (int i = 0; i < count; i++)
			{
				RewardItemElem item = new RewardItemElem();
				item.doDecode(DataIn);
				m_RewardList.Add(item);
			}

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetEncounterReward();
		}
	}
}
