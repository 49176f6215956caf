using LoveDance.Client.Network;
using LoveDance.Client.Network.Pet;

/// <summary>
/// A role as the person board shows it: name, sex, skin, what it wears (its item and gene data,
/// read again when the model is made) and its carried pet, if any.
/// </summary>
public class PersonInfo
{
	public uint m_nRoleId = 0;
	public string m_roleName = string.Empty;
	public byte m_cSex = 0;
	public byte m_cSkin = 0;
	public NetReadBuffer m_ItemPacket = null;
	public NetReadBuffer m_GenePacket = null;
	public bool m_bHasPet = false;
	public PlayerPet m_PlayerPet = null;
	public PetSkillListInfo m_PlayerPetSkill = null;

	public void doDecode(NetReadBuffer DataIn)
	{
		m_nRoleId = DataIn.GetUInt();
		m_roleName = DataIn.GetPerfixString();
		m_cSex = DataIn.GetByte();
		m_cSkin = DataIn.GetByte();
		m_ItemPacket = new NetReadBuffer(DataIn.GetBytes(DataIn.GetUShort()));
		m_GenePacket = new NetReadBuffer(DataIn.GetBytes(DataIn.GetUShort()));
		m_bHasPet = DataIn.GetBool();
		if (m_bHasPet)
		{
			m_PlayerPet = new PlayerPet();
			m_PlayerPet.doDecode(DataIn);
			m_PlayerPetSkill = new PetSkillListInfo();
			m_PlayerPetSkill.doDecode(DataIn);
		}
	}
}
