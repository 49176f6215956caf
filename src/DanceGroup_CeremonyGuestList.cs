using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network.DanceGroupCeremony;

/// <summary>
/// The guests of the ceremony room, new members first, then the old; an item's click goes to the
/// room window's OnClickGuest.
/// </summary>
public class DanceGroup_CeremonyGuestList : MonoBehaviour
{
	[SerializeField]
	private DanceGroup_CeremonyRoomWnd m_Wnd;

	[SerializeField]
	private UIGrid m_Grid;

	[SerializeField]
	private DanceGroup_CeremonyGuestItem m_ItemPrefab;

	public void InitGuestList()
	{
		gameObject.SetActive(true);
		RefreshGuestList();
	}

	/// <summary>
	/// Redraws the list while it is shown.
	/// </summary>
	public void RefreshGuestList()
	{
		if (!gameObject.activeSelf)
		{
			return;
		}
		List<CeremonyPlayerShowInfo> guests = new List<CeremonyPlayerShowInfo>(DanceGroupCeremonyData.m_ListNewMember);
		guests.AddRange(DanceGroupCeremonyData.m_ListOldMember);
		Transform grid = m_Grid.transform;
		for (int i = 0; i < guests.Count; i++)
		{
			Transform item = i < grid.childCount ? grid.GetChild(i) : ((GameObject)Object.Instantiate(m_ItemPrefab.gameObject)).transform;
			item.parent = grid;
			item.gameObject.SetActive(true);
			item.GetComponent<DanceGroup_CeremonyGuestItem>().InitGuestItem(guests[i]);
			UIEventListener.Get(item.gameObject).onClick = OnClickItem;
		}
		for (int i = guests.Count; i < grid.childCount; i++)
		{
			grid.GetChild(i).gameObject.SetActive(false);
		}
		m_Grid.Reposition();
	}

	private void OnClickItem(GameObject item)
	{
		m_Wnd.SendMessage("OnClickGuest", item);
	}
}
