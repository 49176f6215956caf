using System.Collections.Generic;

namespace LoveDance.Client.Network.Encounter
{
	/// <summary>
	/// The encounter room the match put the role in: its guests.
	/// </summary>
	public class EncounterRoomWholeInfo
	{
		public List<EncounterRoomMsgPlayer> m_GuestList = new List<EncounterRoomMsgPlayer>();

		public void doDecode(NetReadBuffer DataIn)
		{
			m_GuestList.Clear();
			ushort count = DataIn.GetUShort();
			for (int i = 0; i < count; i++)
			{
				EncounterRoomMsgPlayer player = new EncounterRoomMsgPlayer();
				player.doDecode(DataIn);
				m_GuestList.Add(player);
			}
		}
	}
}
