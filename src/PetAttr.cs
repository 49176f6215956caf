using LoveDance.Client.Network.Pet;
using UnityEngine;

/// <summary>
/// What a pet object is: the PlayerPet it was made from and the role it belongs to.
/// </summary>
public class PetAttr : MonoBehaviour
{
	private PlayerPet m_PlayerPet = null;
	private uint m_nBelongID = 0;

	public PlayerPet PlayerPet
	{
		get { return m_PlayerPet; }
	}

	public uint BelongID
	{
		get { return m_nBelongID; }
	}

	public uint PetID
	{
		get { return m_PlayerPet.m_nPetID; }
	}

	public uint TypeID
	{
		get { return m_PlayerPet.m_nPetType; }
	}

	public string PetName
	{
		get { return m_PlayerPet.m_strPetName; }
	}

	public byte Qulity
	{
		get { return m_PlayerPet.m_nPetQlt; }
	}

	public byte Upgrade
	{
		get { return m_PlayerPet.m_nPetUpgrade; }
	}

	public ushort Endurance
	{
		get { return m_PlayerPet.m_nPetEndurance; }
	}

	/// <summary>
	/// With bSetBelong the pet also changes owner; otherwise only its data is replaced.
	/// </summary>
	public void SerializePetAttr(PlayerPet playerPet, uint nBelongID = 0, bool bSetBelong = false)
	{
		m_PlayerPet = playerPet;
		if (bSetBelong)
		{
			m_nBelongID = nBelongID;
		}
	}

	public void RefreshPlayerPetData(PlayerPet playerPet)
	{
		m_PlayerPet = playerPet;
	}

	public void RefreshPetName(string newName)
	{
		m_PlayerPet.m_strPetName = newName;
	}

	public void RefreshPetQuality(byte quality)
	{
		m_PlayerPet.m_nPetQlt = quality;
	}

	public void RefreshPetUpgrade(byte upgrade)
	{
		m_PlayerPet.m_nPetUpgrade = upgrade;
	}
}
