/*
 * Builds the item pages shown in the bag grid from the player's items, either filtered by category
 * or matched by a search name. A filter or name reset reinitialises the list and sets m_ListInit.
 * A unit then calls RequestSearch, and RequestItem gathers the sorted current items, picks a page
 * and slices that page out. The page is a guide target, the last page after an arrange, or the
 * requested page, clamped to the valid range. The InitList coroutine waits for m_ListInit before
 * it hands the slice to the unit and updates the page label, and later refresh calls reach the
 * unit stored by RequestSearch.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Itembag;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Network.Item;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemBagGrid : MonoBehaviour
{
	[SerializeField]
	private ItemBagControl m_ItemBagControl;

	[SerializeField]
	private ItemBag_ItemList m_ItemList;

	[SerializeField]
	private UIOverlappedGrid m_Grid;

	[SerializeField]
	private UILabel m_ItemPage;

	/// <summary>
	/// Set on each filter reset and cleared after the next list load, so the dress-guide page jump
	/// in RequestItem happens only on the first load after a reset.
	/// </summary>
	private bool m_ShowNewGuide;

	private PlayerItem m_PlayerItem;

	private ItemBagFilter m_CurFilterType;

	/// <summary>
	/// Set by ResetFilter and ResetByName and not cleared in this class; InitList waits until it is
	/// true.
	/// </summary>
	private bool m_ListInit;

	/// <summary>
	/// Page count passed to ReinitList; both resets put it back to 2.
	/// </summary>
	private int m_PageCount = 2;

	/// <summary>
	/// Items per page taken from the last RequestSearch, used by InitList to count the total pages.
	/// </summary>
	private int m_PerPageCount;

	private ItemBag_ItemUnit m_RequestUnit;

	/// <summary>
	/// True when ResetFilter found a pending arrange; the next RequestItem jumps to the last page
	/// and clears it.
	/// </summary>
	private bool mHasArrange;

	private ItemBagSort mSort = new ItemBagSort();

	private string mSearchName = string.Empty;

	/// <summary>
	/// Arrange destinations copied from the control in ResetFilter and applied by SortArrange each
	/// time the filtered list is built.
	/// </summary>
	private List<MoveItemInfo> mListDestInfo = new List<MoveItemInfo>();

	public void SetBagItem(PlayerItem playerItem)
	{
		this.m_PlayerItem = playerItem;
	}

	public void DestorySearch(ItemBag_ItemUnit unit)
	{
		this.m_RequestUnit = null;
	}

	public void RequestSearch(ItemBag_ItemUnit unit)
	{
		// Stored first so that InitList and the refresh methods reach this unit, then its
		// requested page is loaded.
		this.m_RequestUnit = unit;
		this.m_PerPageCount = unit.ItemCount;
		this.RequestItem(unit.ItemPage, unit.ItemCount);
	}

	public void RefreshPage()
	{
		if (this.m_ItemList != null)
		{
			this.m_ItemList.RefreshCurrent();
		}
		else
		{
			Debug.LogError("ItemBagGrid RefreshPage, m_ItemList can not be null.");
		}
	}

	/// <summary>
	/// Decides whether a change to itemBase touches the page being shown. The item's index is found
	/// in the current list, or is the list length if the item is absent, and is divided by the page
	/// size. Example with 6 per page and 13 items: the item at index 12 is on page 2. If page 1 is
	/// shown, 13 % 6 == 1 and the item is the last one, so it sits alone on a new last page and the
	/// result is still true. A null itemBase always asks for a refresh. This needs m_RequestUnit
	/// set by RequestSearch.
	/// </summary>
	public bool CheckIsNeedRefresh(Item_Column itemColumn, CItemBase itemBase)
	{
		bool result = false;
		if (itemBase != null)
		{
			List<CItemBase> currentItems = this.GetCurrentItems();
			int index = 0;
			int count = currentItems.Count;
			for (int i = 0; i < count; i++)
			{
				if (currentItems[i] == itemBase)
				{
					break;
				}
				index++;
			}
			int page = index / this.m_RequestUnit.ItemCount;
			if (page == this.m_RequestUnit.ItemPage)
			{
				result = true;
			}
			else if (count % this.m_RequestUnit.ItemCount == 1 && index + 1 == count)
			{
				result = true;
			}
		}
		else
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Captures the bag's pending arrange destinations before clearing them on the control, so they
	/// are kept here even when the filter does not change. The list is only reinitialised when the
	/// filter changes or bViolent forces it, which also leaves search mode.
	/// </summary>
	public void ResetFilter(ItemBagFilter filterType, bool bViolent)
	{
		if (this.m_ItemBagControl != null)
		{
			this.mHasArrange = this.m_ItemBagControl.NeedArrange(ItemBagControl.ItemBagCategory.Bag);
			this.mListDestInfo.Clear();
			if (this.mHasArrange)
			{
				this.mListDestInfo.AddRange(this.m_ItemBagControl.ListDestInfo);
				this.m_ItemBagControl.ClearDestInfo();
			}
		}
		if (this.m_CurFilterType != filterType || bViolent)
		{
			this.mSearchName = string.Empty;
			this.m_ShowNewGuide = true;
			this.m_CurFilterType = filterType;
			this.m_PageCount = 2;
			this.m_ItemList.ReinitList(this.m_PageCount);
			this.m_ListInit = true;
		}
	}

	public void ResetByName(string searchName)
	{
		this.mSearchName = searchName;
		// Max matches no case in CheckFilter, so while searching RefreshState(itemBase) refreshes
		// nothing.
		this.m_CurFilterType = ItemBagFilter.Max;
		this.m_PageCount = 2;
		this.m_ItemList.ReinitList(this.m_PageCount);
		this.m_ListInit = true;
	}

	public bool HasSearchResult(string searchName)
	{
		bool result = false;
		List<CItemBase> searchList = this.GetSearchList(searchName);
		if (searchList.Count != 0)
		{
			result = true;
		}
		return result;
	}

	public void RefreshState(CItemBase itemBase)
	{
		// Refreshes the unit's detail only for items the current filter would show.
		if (this.CheckFilter(this.m_CurFilterType, itemBase) && this.m_RequestUnit != null)
		{
			this.m_RequestUnit.RefresItemDetialInfo();
		}
	}

	public void RefreshState()
	{
		if (this.m_RequestUnit != null)
		{
			this.m_RequestUnit.RefresItemDetialInfo();
		}
	}

	public void RefreshCurFilterType()
	{
		if (this.m_RequestUnit != null)
		{
			this.m_RequestUnit.RefresItemDetialInfo();
		}
	}

	/// <summary>
	/// page is the unit's 0-based page and count its page size. When everything fits on one page,
	/// page 0 is used whatever was asked.
	/// </summary>
	private void RequestItem(int page, int count)
	{
		this.HideNewGuideArrow();
		List<CItemBase> currentItems = this.GetCurrentItems();
		if (currentItems.Count <= count)
		{
			page = 0;
		}
		// The dress step of the new-player guide is active with a target item type set and the
		// quest state below 4.
		bool inDressGuide = false;
		if (NewGuideData.m_GuideQuestState < 4u && NewGuideData.m_GuideQuestParam != 0u && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress)
		{
			inDressGuide = true;
		}
		if (this.m_ShowNewGuide && inDressGuide)
		{
			int index = 0;
			bool found = false;
			int count2 = currentItems.Count;
			for (int i = 0; i < count2; i++)
			{
				if (currentItems[i].ItemInfo.m_nType == NewGuideData.m_GuideQuestParam)
				{
					found = true;
					break;
				}
				index++;
			}
			if (found)
			{
				// index is 0-based, so index + 1 is the 1-based position GetPage expects.
				page = this.GetPage(index + 1, count);
			}
		}
		else if (this.m_ItemBagControl.BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.BagStartLongPress)
		{
			// During the bag guide's long-press step, the first item that is not a default cloth,
			// not equipped and not in a collocation is the target; its type is recorded for the
			// guide and its page opened. With no such item, a tip is shown and the guide ends.
			int position = 0;
			bool foundMovable = false;
			int count3 = currentItems.Count;
			for (int j = 0; j < count3; j++)
			{
				// Counted before the test, so position is already the 1-based position of the chosen
				// item.
				position++;
				CItemBase cItemBase = currentItems[j];
				if (!ItemBagData.IsDefaultCloth(cItemBase) && !ItemBagData.HasEquip(cItemBase) && !ItemBagData.HasCollocation(cItemBase))
				{
					foundMovable = true;
					this.m_ItemBagControl.BagGuide.GuideItem = cItemBase.ItemInfo.m_nType;
					break;
				}
			}
			if (foundMovable)
			{
				page = this.GetPage(position, count);
			}
			else
			{
				DynamicPrefabMgr.Instance.ToastTips.ShowToast(SystemTips.GetTipsContent("ItemBag_GuideNoMoveItem"));
				this.m_ItemBagControl.BagGuide.EndGuide();
			}
		}
		else if (this.mHasArrange)
		{
			// After an arrange the last page is shown; for example, 13 items at 6 per page gives
			// GetPage(13, 6) = 2.
			page = this.GetPage(currentItems.Count, count);
			this.mHasArrange = false;
		}
		// Last valid page. For an empty list GetPage(0, count) is -1, and Mathf.Max brings the
		// clamp back to page 0.
		int page2 = this.GetPage(currentItems.Count, count);
		if (page > page2 || page < 0)
		{
			page = Mathf.Max(page2, 0);
		}
		List<CItemBase> list = new List<CItemBase>();
		// Copies at most count items from the page start, stopping at the end of the list or at
		// the first null.
		for (int k = page * count; k < page * count + count; k++)
		{
			if (k >= 0 && k < currentItems.Count && currentItems[k] != null)
			{
				list.Add(currentItems[k]);
			}
			else
			{
				break;
			}
		}
		// Stops an earlier InitList that is still waiting, so only the latest request fills the
		// unit.
		base.StopAllCoroutines();
		base.StartCoroutine(this.InitList(page, currentItems.Count, list));
	}

	/// <summary>
	/// Turns a 1-based position into a 0-based page. Example with count 5: position 10 gives 10 / 5
	/// = 2, less one for the exact multiple, so page 1; position 11 gives page 2; position 0 gives
	/// -1.
	/// </summary>
	private int GetPage(int index, int count)
	{
		int num = index / count;
		if (index % count == 0)
		{
			num--;
		}
		return num;
	}

	private List<CItemBase> GetCurrentItems()
	{
		List<CItemBase> result = new List<CItemBase>();
		// A non-empty search name takes precedence over the category filter.
		if (string.IsNullOrEmpty(this.mSearchName))
		{
			result = this.GetFilterItems(this.m_CurFilterType);
		}
		else
		{
			result = this.GetSearchList(this.mSearchName);
		}
		return result;
	}

	/// <summary>
	/// Collects the valid items of the filter's columns that pass CheckFilter, sorts them, then
	/// applies the stored arrange destinations.
	/// </summary>
	private List<CItemBase> GetFilterItems(ItemBagFilter filterType)
	{
		List<CItemBase> list = new List<CItemBase>();
		List<Item_Column> filterColumns = this.GetFilterColumns(filterType);
		for (int i = filterColumns.Count, j = 0; j < i; j++)
		{
			Item_Column itemColumn = filterColumns[j];
			List<CItemBase> itemList = this.m_PlayerItem.GetItemList(itemColumn);
			for (int k = itemList.Count, l = 0; l < k; l++)
			{
				CItemBase cItemBase = itemList[l];
				if (cItemBase != null && cItemBase.IsValid() && this.CheckFilter(filterType, cItemBase))
				{
					list.Add(cItemBase);
				}
			}
		}
		this.mSort.Sort(list);
		this.mSort.SortArrange(list, this.mListDestInfo);
		return list;
	}

	/// <summary>
	/// Maps a filter to the item columns it draws from. Clothing filters and Max use the cloth
	/// capsule column, and wedding rings come from the badge column.
	/// </summary>
	private List<Item_Column> GetFilterColumns(ItemBagFilter filterType)
	{
		List<Item_Column> list = new List<Item_Column>();
		switch (filterType)
		{
		case ItemBagFilter.ALL:
			list.Add(Item_Column.ItemBagColumn_ClothCapsule);
			list.Add(Item_Column.ItemBagColumn_Expandable);
			list.Add(Item_Column.ItemBagColumn_Badge);
			break;
		case ItemBagFilter.PROPS:
			list.Add(Item_Column.ItemBagColumn_Expandable);
			break;
		case ItemBagFilter.BADGE:
			list.Add(Item_Column.ItemBagColumn_Badge);
			break;
		case ItemBagFilter.WEDDINGRING:
			list.Add(Item_Column.ItemBagColumn_Badge);
			break;
		case ItemBagFilter.VEHICLE:
			list.Add(Item_Column.ItemBagColumn_ClothCapsule);
			break;
		default:
			list.Add(Item_Column.ItemBagColumn_ClothCapsule);
			break;
		}
		return list;
	}

	/// <summary>
	/// Per-item test for a filter; Max and any unlisted value return false, and ALL and PROPS both
	/// leave out pet eggs and pet items.
	/// </summary>
	private bool CheckFilter(ItemBagFilter filterType, CItemBase itemBase)
	{
		bool result = false;
		switch (filterType)
		{
		case ItemBagFilter.ALL:
			if (!itemBase.ItemInfo.IsPetEggExpandable() && !itemBase.ItemInfo.IsPetItemExpandable())
			{
				result = true;
			}
			break;
		case ItemBagFilter.HAIR:
			if (itemBase.ItemInfo.IsItemCloth_Type_Hair())
			{
				result = true;
			}
			break;
		case ItemBagFilter.JACKET:
			if (itemBase.ItemInfo.IsItemCloth_Type_Body() || itemBase.ItemInfo.IsItemCloth_Type_Suit())
			{
				result = true;
			}
			break;
		case ItemBagFilter.PANT:
			if (itemBase.ItemInfo.IsItemCloth_Type_Leg())
			{
				result = true;
			}
			break;
		case ItemBagFilter.SHOES:
			if (itemBase.ItemInfo.IsItemCloth_Type_Feet())
			{
				result = true;
			}
			break;
		case ItemBagFilter.PROPS:
			if (itemBase.ItemInfo.IsExpandable() && !itemBase.ItemInfo.IsPetEggExpandable() && !itemBase.ItemInfo.IsPetItemExpandable())
			{
				result = true;
			}
			break;
		case ItemBagFilter.BADGE:
			if (itemBase.ItemInfo.IsBadge())
			{
				result = true;
			}
			break;
		case ItemBagFilter.HANDWING:
			if (itemBase.ItemInfo.IsItemCloth_Type_Wing() || itemBase.ItemInfo.IsItemCloth_Type_LeftHand() || itemBase.ItemInfo.IsItemCloth_Type_RightHand())
			{
				result = true;
			}
			break;
		case ItemBagFilter.OTHER:
			if (itemBase.ItemInfo.IsItemCloth_Type_Shoulders() || itemBase.ItemInfo.IsItemCloth_Type_Wrist() || itemBase.ItemInfo.IsItemCloth_Type_Face() || itemBase.ItemInfo.IsItemCapsule_Type_Cap() || itemBase.ItemInfo.IsItemCloth_Type_Facial_Content() || itemBase.ItemInfo.IsItemCloth_Type_Gloves() || itemBase.ItemInfo.IsItemCloth_Type_Hip() || itemBase.ItemInfo.IsItemCloth_Type_Skin() || itemBase.ItemInfo.IsItemCloth_Type_Socks())
			{
				result = true;
			}
			break;
		case ItemBagFilter.WEDDINGRING:
			if (itemBase.ItemInfo.IsWeddingRing())
			{
				result = true;
			}
			break;
		case ItemBagFilter.VEHICLE:
			if (itemBase.ItemInfo.IsVehicle())
			{
				result = true;
			}
			break;
		}
		return result;
	}

	/// <summary>
	/// totle is the full item count and itemlist the slice for page.
	/// </summary>
	private IEnumerator InitList(int page, int totle, List<CItemBase> itemlist)
	{
		while (!this.m_ListInit)
		{
			yield return null;
		}
		this.m_RequestUnit.InitItems(page, totle, itemlist);
		int totalCount = totle;
		int curPageCount = this.m_PerPageCount;
		if (curPageCount == 0)
		{
			curPageCount = 1;
		}
		// Ceiling division with at least one page; for example, 13 items at 6 per page gives 3
		// pages, and 0 items gives 1.
		int totalPage = (totalCount % curPageCount != 0) ? (totalCount / curPageCount + 1) : (totalCount / curPageCount);
		if (totalPage == 0)
		{
			totalPage++;
		}
		this.m_ItemPage.text = SystemTips.GetTipsContent("ItemBag_Page", new string[]
		{
			string.Empty,
			(page + 1).ToString(),
			totalPage.ToString()
		});
		// Ends the one-time dress-guide jump and marks the list as no longer loading.
		this.m_ShowNewGuide = false;
		if (this.m_ItemList != null)
		{
			this.m_ItemList.Loading = false;
		}
		yield break;
	}

	private void HideNewGuideArrow()
	{
		if (NewGuideData.m_GuideQuestState < 4u && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress)
		{
			DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
		}
	}

	/// <summary>
	/// Matches names over the ALL-filtered, sorted list with a case-sensitive substring test; an
	/// empty name gives an empty list.
	/// </summary>
	private List<CItemBase> GetSearchList(string searchName)
	{
		List<CItemBase> list = new List<CItemBase>();
		if (!string.IsNullOrEmpty(searchName))
		{
			List<CItemBase> filterItems = this.GetFilterItems(ItemBagFilter.ALL);
			for (int i = 0; i < filterItems.Count; i++)
			{
				if (filterItems[i] != null && filterItems[i].ItemInfo != null && filterItems[i].ItemInfo.m_strName.Contains(searchName))
				{
					list.Add(filterItems[i]);
				}
			}
		}
		return list;
	}
}
