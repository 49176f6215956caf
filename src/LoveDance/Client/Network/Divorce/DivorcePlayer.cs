using LoveDance.Client.Network.Pet;

namespace LoveDance.Client.Network.Divorce
{
	/// <summary>
	/// One of the divorcing pair as the divorce scene shows it: who, how it moves, its look; m_Player
	/// is the scene character the client made for it.
	/// </summary>
	public class DivorcePlayer
	{
		public uint m_RoleId = 0;
		public string m_RoleName = string.Empty;
		public byte m_RoleSex = 0;
		public byte m_RoleSkin = 0;
		public byte m_nMoveType = 0;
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

			return briefAttr;
		}

		public void doDecode(NetReadBuffer DataIn)
		{
			m_RoleId = DataIn.GetUInt();
			m_RoleName = DataIn.GetPerfixString();
			m_RoleSex = DataIn.GetByte();
			m_RoleSkin = DataIn.GetByte();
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
