using System.Collections.Generic;

namespace LoveDance.Client.Network.Wedding
{
	/// <summary>
	/// The wedding room as the server sends it on entry: the room, the couple (groom, bride, pair),
	/// how they marry (EWeddingRoomType), the seconds left before it starts, and the guests.
	/// </summary>
	public class WeddingRoomWholeInfo
	{
		public uint m_nRoomID = 0;
		public string m_strRoomName = string.Empty;
		public uint m_nGroomID = 0;
		public uint m_nBrideID = 0;
		public uint m_nPairID = 0;
		public bool m_bHasPwd = false;
		public string m_strRoomPwd = string.Empty;
		public bool m_bIsHost = false;
		public byte m_nWeddingType = 0;
		public uint m_nWeddingTimeRemain = 0;
		public List<WeddingRoomPlayer> m_GuestList = new List<WeddingRoomPlayer>();

		public void doDecode(NetReadBuffer DataIn)
		{
			m_nRoomID = DataIn.GetUInt();
			m_strRoomName = DataIn.GetPerfixString();
			m_nGroomID = DataIn.GetUInt();
			m_nBrideID = DataIn.GetUInt();
			m_nPairID = DataIn.GetUInt();
			m_bHasPwd = DataIn.GetBool();
			m_strRoomPwd = DataIn.GetPerfixString();
			m_bIsHost = DataIn.GetBool();
			m_nWeddingType = DataIn.GetByte();
			m_nWeddingTimeRemain = DataIn.GetUInt();
			m_GuestList.Clear();
			ushort count = DataIn.GetUShort();
			for (int i = 0; i < count; i++)
			{
				WeddingRoomPlayer player = new WeddingRoomPlayer();
				player.doDecode(DataIn);
				m_GuestList.Add(player);
			}
		}
	}
}
