using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Pet;

/// <summary>
/// The pets of the roles in view (one equipped pet object per role) and the main player's pet
/// data: the pet it carries and its pet grids.
/// </summary>
public static class PetData
{
	public static PetBaseInfo m_PetInfoCurrentCarry = null;
	public static int m_nPetGridCount = 0;
	public static int m_nPetGridMaxCount = 0;
	public static int m_nMyPetCount = 0;

	/// <summary>
	/// The rules of pet skills, as the skill screen shows them.
	/// </summary>
	public static string m_strPetSkillRule
	{
		get { return LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_SkillRule"); }
	}

	private static Dictionary<uint, Pet> s_PlayerPets = new Dictionary<uint, Pet>();

	/// <summary>
	/// The pet library: its pet types (null until the server sent them) and the best pet of each type.
	/// </summary>
	private static List<ushort> s_LibraryTypeIDs = null;
	private static Dictionary<ushort, PetBaseInfo> s_LibraryPets = new Dictionary<ushort, PetBaseInfo>();

	public static uint CurrentCarryPetID
	{
		get { return m_PetInfoCurrentCarry != null ? m_PetInfoCurrentCarry.m_nPetID : 0; }
	}

	/// <summary>
	/// The "Pet" part of the role data: whether a pet is carried and its info, then the grid
	/// count and the most grids there can be.
	/// </summary>
	public static void SerializePetCommonInfo(GameMsg_S2C_CreateRoleSuc msg)
	{
		NetReadBuffer buf = msg.GetPacketBuffer("Pet");
		if (buf == null)
		{
			return;
		}
		m_PetInfoCurrentCarry = null;
		if (buf.GetBool())
		{
			m_PetInfoCurrentCarry = new PetBaseInfo();
			m_PetInfoCurrentCarry.doDecode(buf);
		}
		m_nPetGridCount = buf.GetUShort();
		m_nPetGridMaxCount = buf.GetUShort();
	}

	public static Pet GetPlayerEquipedPet(uint roleID)
	{
		Pet pet;
		if (s_PlayerPets.TryGetValue(roleID, out pet) && pet != null)
		{
			return pet;
		}
		return null;
	}

	/// <summary>
	/// Makes the pet object of a role (none for a null pet); a pet the role had is dropped from
	/// the list, its owner destroys it.
	/// </summary>
	public static Pet CreatePlayerPetLogic(PlayerPet playerPet, uint roleID, string roleName)
	{
		if (playerPet == null)
		{
			return null;
		}
		Pet pet = Pet.CreatePetLogic(playerPet, roleID, true);
		s_PlayerPets[roleID] = pet;
		return pet;
	}

	/// <summary>
	/// The main player's pet, from the pet it carries.
	/// </summary>
	public static Pet CreatePlayerPetLogic(uint roleID, string roleName)
	{
		if (m_PetInfoCurrentCarry == null)
		{
			return null;
		}
		return CreatePlayerPetLogic(PlayerPet.CopyFrom(m_PetInfoCurrentCarry), roleID, roleName);
	}

	public static IEnumerator CreatePlayerPetPhysics(uint roleID, GameLayer layer)
	{
		Pet pet = GetPlayerEquipedPet(roleID);
		if (pet != null)
		{
			pet.SetCurrentLayer(layer);
			IEnumerator itor = pet.CreatePetPhysics(true, true);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
	}

	public static void RefashPlayerEquipedPetLayer(uint roleID, GameLayer layer)
	{
		Pet pet = GetPlayerEquipedPet(roleID);
		if (pet != null)
		{
			pet.SetCurrentLayer(layer);
			pet.RefreshPetLayer(layer);
		}
	}

	/// <summary>
	/// Destroys the role's pet if it is the pet petID.
	/// </summary>
	public static IEnumerator DestoryPlayerPet(uint roleID, uint petID)
	{
		Pet pet = GetPlayerEquipedPet(roleID);
		if (pet != null && pet.PetAttr != null && pet.PetAttr.PetID == petID)
		{
			s_PlayerPets.Remove(roleID);
			IEnumerator itor = pet.DestroyPet();
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
	}

	public static IEnumerator DestoryPlayerPets(uint roleID)
	{
		Pet pet = GetPlayerEquipedPet(roleID);
		s_PlayerPets.Remove(roleID);
		if (pet != null)
		{
			IEnumerator itor = pet.DestroyPet();
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// What other players see of the carried pet changed (name, quality, upgrade, endurance).
	/// </summary>
	public static void UpdateCurPetInfo(PlayerPet playerPet)
	{
		if (m_PetInfoCurrentCarry != null && m_PetInfoCurrentCarry.m_nPetID == playerPet.m_nPetID)
		{
			m_PetInfoCurrentCarry.m_strPetNickname = playerPet.m_strPetName;
			m_PetInfoCurrentCarry.m_nPetQuality = playerPet.m_nPetQlt;
			m_PetInfoCurrentCarry.m_nPetUpgradeProgress = playerPet.m_nPetUpgrade;
			m_PetInfoCurrentCarry.m_nPetCurEndurance = playerPet.m_nPetEndurance;
		}
	}

	/// <summary>
	/// The library's pet types of the main player, sorted by type ID.
	/// </summary>
	public static void SetAndSortLibraryIDs(uint roleID, List<ushort> typeIDs)
	{
		if (roleID != CommonLogicData.MainPlayerID)
		{
			return;
		}
		s_LibraryTypeIDs = new List<ushort>(typeIDs);
		s_LibraryTypeIDs.Sort();
	}

	public static bool CheckHasLibraryIDList()
	{
		return s_LibraryTypeIDs != null;
	}

	/// <summary>
	/// A pet as the library shows its type: it takes the place of a pet of lower quality.
	/// </summary>
	public static void AddPetInfoToLibraryList(PetBaseInfo petInfo)
	{
		PetBaseInfo old;
		if (!s_LibraryPets.TryGetValue(petInfo.m_nPetTypeID, out old) || old.m_nPetQuality <= petInfo.m_nPetQuality)
		{
			s_LibraryPets[petInfo.m_nPetTypeID] = petInfo;
		}
	}

	public static void AddPetInfoToLibraryList(List<PetBaseInfo> listPet)
	{
		foreach (PetBaseInfo petInfo in listPet)
		{
			AddPetInfoToLibraryList(petInfo);
		}
	}

	/// <summary>
	/// The library's pets of an attribute in type order; a pet ID 0 is a type not owned.
	/// </summary>
	public static List<PetBaseInfo> GetLibraryPetsByAtt(byte att)
	{
		List<PetBaseInfo> list = new List<PetBaseInfo>();
		PetBaseInfo info;
		foreach (ushort typeID in s_LibraryTypeIDs ?? new List<ushort>())
		{
			if (s_LibraryPets.TryGetValue(typeID, out info) && info.m_nPetAttribute == att)
			{
				list.Add(info);
			}
		}
		return list;
	}

	public static int GetPetCountByAtt(byte att)
	{
		return GetLibraryPetsByAtt(att).Count;
	}

	public static int GetPetActiveCountByAtt(byte att)
	{
		return GetLibraryPetsByAtt(att).FindAll(p => p.m_nPetID != 0).Count;
	}

	/// <summary>
	/// On leaving the library: the types not owned go, with the type list, so the next visit asks again.
	/// </summary>
	public static void ClearEmptyInfoInLibraryList()
	{
		foreach (PetBaseInfo info in new List<PetBaseInfo>(s_LibraryPets.Values))
		{
			if (info.m_nPetID == 0)
			{
				s_LibraryPets.Remove(info.m_nPetTypeID);
			}
		}
		s_LibraryTypeIDs = null;
	}

	public static ushort GetMaxLevelByQulity(byte quality)
	{
		return PetMgr.GetPetMaxLevelByQuality(quality);
	}

	public static List<uint> GetFeedExpItemList(int page, int count)
	{
		return GetPage(PetMgr.GetFeedItems(1), page, count);
	}

	public static List<uint> GetFeedEnduranceItemList(int page, int count)
	{
		return GetPage(PetMgr.GetFeedItems(2), page, count);
	}

	private static List<uint> GetPage(List<uint> items, int page, int count)
	{
		int start = page * count;
		return start < items.Count ? items.GetRange(start, System.Math.Min(count, items.Count - start)) : new List<uint>();
	}

	/// <summary>
	/// Lets go of the emotion atlas the stage pets use.
	/// </summary>
	public static void ReleasePetStageEmotion()
	{
		UIAtlasLoader.ReleaseUIAtlas("pr_pet_bq");
	}

	/// <summary>
	/// At logout: every pet object goes, with the main player's pet data.
	/// </summary>
	public static void ClearData()
	{
		foreach (Pet pet in s_PlayerPets.Values)
		{
			if (pet != null)
			{
				pet.DestroyPetSync();
			}
		}
		s_PlayerPets.Clear();
		m_PetInfoCurrentCarry = null;
		m_nPetGridCount = 0;
		m_nPetGridMaxCount = 0;
		m_nMyPetCount = 0;
		s_LibraryTypeIDs = null;
		s_LibraryPets.Clear();
	}
}
