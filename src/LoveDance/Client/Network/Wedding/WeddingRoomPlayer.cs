using LoveDance.Client.Network.Pet;

namespace LoveDance.Client.Network.Wedding
{
	/// <summary>
	/// A guest of the wedding room: who, its part in the wedding (EWeddingRoomPlayerType), where it
	/// stands and how it moves, the vehicle it rides (owner 0: none), and its look. m_Player is the
	/// scene character the client made for it.
	/// </summary>
	public class WeddingRoomPlayer
	{
		public uint m_RoleId = 0;
		public string m_RoleName = string.Empty;
		public byte m_RoleSex = 0;
		public byte m_RoleSkin = 0;
		public byte m_PlayerType = 0;
		public bool m_IsVIP = false;
		public ushort m_VIPLevel = 0;
		public float m_fPosX = 0f;
		public float m_fPosY = 0f;
		public float m_fPosZ = 0f;
		public float m_fOrient = 0f;
		public byte m_nMoveType = 0;
		public uint m_nCurVehicleOwnerID = 0;
		public uint m_nCurVehicleID = 0;
		public int m_nCurVehiclePos = 0;
		public NetReadBuffer m_ItemPacket = null;
		public NetReadBuffer m_GenePacket = null;
		public PlayerPet m_PlayerPet = null;

		public PlayerBase m_Player = null;

		public BriefAttr GetBriefAttr()
		{
			BriefAttr briefAttr = new BriefAttr();
			briefAttr.m_nRoleID = m_RoleId;
			briefAttr.m_strRoleName = m_RoleName;
			briefAttr.m_bIsBoy = m_RoleSex == 1;
			briefAttr.m_nSkinColor = m_RoleSkin;
			briefAttr.m_bIsVIP = m_IsVIP;
			briefAttr.m_nVIPLevel = m_VIPLevel;

			return briefAttr;
		}

		public void doDecode(NetReadBuffer DataIn)
		{
			m_RoleId = DataIn.GetUInt();
			m_RoleName = DataIn.GetPerfixString();
			m_RoleSex = DataIn.GetByte();
			m_RoleSkin = DataIn.GetByte();
			m_PlayerType = DataIn.GetByte();
			m_IsVIP = DataIn.GetBool();
			m_VIPLevel = DataIn.GetUShort();
			m_fPosX = DataIn.GetFloat();
			m_fPosY = DataIn.GetFloat();
			m_fPosZ = DataIn.GetFloat();
			m_fOrient = DataIn.GetFloat();
			m_nMoveType = DataIn.GetByte();
			m_nCurVehicleOwnerID = DataIn.GetUInt();
			m_nCurVehicleID = DataIn.GetUInt();
			m_nCurVehiclePos = DataIn.GetByte();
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
