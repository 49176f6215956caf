using LoveDance.Client.Network.Pet;

namespace LoveDance.Client.Network.Encounter
{
	/// <summary>
	/// A role of the encounter room as the server sends it: who, its dance group, whether it hosts,
	/// its kind (PlayerType: a player, an NPC, an AI or a robot), VIP, how it moves, and its look.
	/// </summary>
	public class EncounterRoomMsgPlayer
	{
		public uint m_RoleId = 0;
		public string m_RoleName = string.Empty;
		public byte m_RoleSex = 0;
		public byte m_RoleSkin = 0;
		public string m_DanceGroupName = string.Empty;
		public byte m_DanceGroupPos = 0;
		public ushort m_DanceGroupBadgeId = 0;
		public ushort m_DanceGroupEffectId = 0;
		public bool m_IsHost = false;
		public byte m_PlayerType = 0;
		public bool m_bIsVIP = false;
		public ushort m_nVIPLevel = 0;
		public byte m_nMoveType = 0;
		public NetReadBuffer m_ItemPacket = null;
		public NetReadBuffer m_GenePacket = null;
		public PlayerPet m_PlayerPet = null;

		public void doDecode(NetReadBuffer DataIn)
		{
			m_RoleId = DataIn.GetUInt();
			m_RoleName = DataIn.GetPerfixString();
			m_RoleSex = DataIn.GetByte();
			m_RoleSkin = DataIn.GetByte();
			m_DanceGroupName = DataIn.GetPerfixString();
			m_DanceGroupPos = DataIn.GetByte();
			m_DanceGroupBadgeId = DataIn.GetUShort();
			m_DanceGroupEffectId = DataIn.GetUShort();
			m_IsHost = DataIn.GetBool();
			m_PlayerType = DataIn.GetByte();
			m_bIsVIP = DataIn.GetBool();
			m_nVIPLevel = DataIn.GetUShort();
			m_nMoveType = DataIn.GetByte();
			m_ItemPacket = new NetReadBuffer(DataIn.GetBytes(DataIn.GetUShort()));
			m_GenePacket = new NetReadBuffer(DataIn.GetBytes(DataIn.GetUShort()));
			if (DataIn.GetBool())
			{
				m_PlayerPet = new PlayerPet();
				m_PlayerPet.doDecode(DataIn);
			}
		}
	}
}
