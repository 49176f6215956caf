using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Network.Item;

/// <summary>
/// The mall goods tried on the mall's model (a player): clothes by slot, one badge (or ring) slot
/// and a vehicle, shown on the model until reverted to what the player wears.
/// </summary>
public class MallFitting
{
	private PlayerBase m_Player = null;
	private Dictionary<ItemCloth_Type, uint> m_FittingCloths = new Dictionary<ItemCloth_Type, uint>();
	private List<uint> m_FittingBadges = new List<uint> { 0 };
	private uint m_FittingVehicle = 0;

	public Dictionary<ItemCloth_Type, uint> CurrentFittingCloths
	{
		get { return m_FittingCloths; }
	}

	public List<uint> CurrentFittingBadges
	{
		get { return m_FittingBadges; }
	}

	public bool IsValid()
	{
		return m_Player != null;
	}

	public void BeginFitting(PlayerBase player)
	{
		m_Player = player;
	}

	public void EndFitting(PlayerBase player)
	{
		if (m_Player == player)
		{
			m_Player = null;
		}
	}

	public bool IsCurrentFittingCloth(ItemCloth_Type clothType, uint itemType)
	{
		uint fitting;
		return m_FittingCloths.TryGetValue(clothType, out fitting) && fitting == itemType;
	}

	/// <summary>
	/// Whether the item is tried on (as a cloth, badge or vehicle).
	/// </summary>
	public bool IsCurrentFittingEquip(CItemInfo item)
	{
		return GetCurFittingList().Contains(item.m_nType);
	}

	/// <summary>
	/// Whether the player tried on wears that item in that slot itself.
	/// </summary>
	public bool CurrentPlayerHasCurrentEquip(ItemCloth_Type clothType, uint itemType)
	{
		CEquipItem equip = m_Player != null && m_Player.RoleItem != null ? m_Player.RoleItem.GetCurrentEquip(clothType) : null;
		return equip != null && equip.ItemInfo != null && equip.ItemInfo.m_nType == itemType;
	}

	/// <summary>
	/// Puts the cloth on its slot, taking off the slots it excludes.
	/// </summary>
	public IEnumerator TryOnCloth(CItemInfo item)
	{
		ItemCloth_Type clothType = (ItemCloth_Type)item.GetClothPos();
		List<ItemCloth_Type> excludes = item.ExcludeItems;
		for (int i = 0; i < excludes.Count; ++i)
		{
			m_FittingCloths.Remove(excludes[i]);
		}
		m_FittingCloths[clothType] = item.m_nType;
		IEnumerator itor = m_Player.LoadBodyPartAsync(item.m_nType, clothType, item.m_strAtlas + ".clh", excludes, true);
		while (itor.MoveNext())
		{
			yield return null;
		}
	}

	/// <summary>
	/// Takes the cloth off; the slot shows what the player wears there (or nothing).
	/// </summary>
	public IEnumerator TryOffCloth(CItemInfo item)
	{
		ItemCloth_Type clothType = (ItemCloth_Type)item.GetClothPos();
		if (!IsCurrentFittingCloth(clothType, item.m_nType))
		{
			yield break;
		}
		m_FittingCloths.Remove(clothType);
		IEnumerator itor = m_Player.UnloadBodyPartAsync(clothType, true, true);
		while (itor.MoveNext())
		{
			yield return null;
		}
	}

	/// <summary>
	/// The slot a badge goes on: the first empty one, else the first.
	/// </summary>
	public int GetIdleBadgePos()
	{
		int pos = m_FittingBadges.IndexOf(0);
		return pos < 0 ? 0 : pos;
	}

	public bool IsValidBadgePos(int pos)
	{
		return pos >= 0 && pos < m_FittingBadges.Count;
	}

	public IEnumerator TryOnBadge(uint itemType)
	{
		m_FittingBadges[GetIdleBadgePos()] = itemType;
		yield break;
	}

	public IEnumerator TryOffBadge(int pos)
	{
		if (IsValidBadgePos(pos))
		{
			m_FittingBadges[pos] = 0;
		}
		yield break;
	}

	public IEnumerator TryOnVehicle(uint itemType)
	{
		m_FittingVehicle = itemType;
		IEnumerator itor = m_Player.LoadVehicleAsync(itemType, true);
		while (itor.MoveNext())
		{
			yield return null;
		}
	}

	public IEnumerator TryOffVehicle()
	{
		if (m_FittingVehicle == 0)
		{
			yield break;
		}
		m_FittingVehicle = 0;
		IEnumerator itor = m_Player.RevertVehicleAsync(true);
		while (itor.MoveNext())
		{
			yield return null;
		}
	}

	/// <summary>
	/// Every item tried on: clothes, badge, vehicle.
	/// </summary>
	public List<uint> GetCurFittingList()
	{
		List<uint> list = new List<uint>(m_FittingCloths.Values);
		list.AddRange(m_FittingBadges.FindAll(b => b != 0));
		if (m_FittingVehicle != 0)
		{
			list.Add(m_FittingVehicle);
		}
		return list;
	}

	/// <summary>
	/// The items tried on that the player has none of.
	/// </summary>
	public List<uint> GetNeedBuyList()
	{
		List<uint> list = GetCurFittingList();
		PlayerBase player = CommonLogicData.MainPlayer;
		if (player != null && player.RoleItem != null)
		{
			list.RemoveAll(t => player.RoleItem.GetAllItemTotalCount(t) > 0);
		}
		return list;
	}

	/// <summary>
	/// The outfit the mall recommends to the player (given with the role).
	/// </summary>
	public CHotCommend GetHotCommendData()
	{
		CHotCommend hotCommend = new CHotCommend();
		hotCommend.ListGoods.AddRange(CMallCommendData.CommendGoods);
		return hotCommend;
	}

	/// <summary>
	/// Nothing tried on any more; the player shows what it wears.
	/// </summary>
	public IEnumerator Revert(PlayerBase player, bool bRefreshLayer)
	{
		m_FittingCloths.Clear();
		for (int i = 0; i < m_FittingBadges.Count; ++i)
		{
			m_FittingBadges[i] = 0;
		}
		m_FittingVehicle = 0;
		if (player == null)
		{
			yield break;
		}
		IEnumerator itor = player.RevertBodyAsync(bRefreshLayer);
		while (itor.MoveNext())
		{
			yield return null;
		}
		itor = player.RevertVehicleAsync(bRefreshLayer);
		while (itor.MoveNext())
		{
			yield return null;
		}
	}

	public IEnumerator RevertCurrentPlayer(bool bRefreshLayer)
	{
		return Revert(m_Player, bRefreshLayer);
	}
}
