/*
 * Shows the storage column of the player's item bag as pages in an overlapped grid, filtered by
 * category or by a name search. RefreshGrid picks the filter and (re)initialises the grid. Each
 * page cell then calls RequestSearch. RequestItem builds the item list, picks a page index and
 * slices that page out. A coroutine waits for initialisation, feeds the slice to the requesting
 * cell and writes the page label. The current filter, search name, arrange targets and per-page
 * count are shared state read by every list build, so they must be set before the grid asks cells
 * for pages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Logic;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Data.Tips;

public class ItemBagStoreGrid : MonoBehaviour
{
    /// <summary>
    /// Grid that owns the page cells; RefreshGrid initialises it once and reinitialises it on later
    /// filter changes.
    /// </summary>
    [SerializeField]private UIOverlappedGrid	mOverlappedGrid;
    [SerializeField]private UISprite			mLoadingAni;
    /// <summary>
    /// Collider shown together with the spinner so the bag cannot be touched while a page is
    /// loading.
    /// </summary>
    [SerializeField] private BoxCollider        mLoadingBlock;
    [SerializeField] private UILabel            mLabelPage;
	[SerializeField] private ItemBagControl		m_ItemBagControl;


	private bool mHasInited				= false;
	/// <summary>
	/// Source of the storage item list; must be set through SetBagItem before any list is built,
	/// because GetFilterItems reads it without a null check.
	/// </summary>
	private LoveDance.Client.Logic.Role.PlayerItem	m_PlayerItem;
	/// <summary>
	/// Items per page as reported by the last requesting cell; the page-count calculation in the
	/// coroutine treats 0 as 1.
	/// </summary>
	private int m_PerPageCount			= 0;

	/// <summary>
	/// Capacity the ALL list is padded up to with empty CItemBase slots.
	/// </summary>
	private int mTotalCount			= 0;
	/// <summary>
	/// Cell whose page request is being served; the loading coroutine calls InitItems on it.
	/// </summary>
	private ItemBag_StoreItemUnit	m_RequestUnit;
	/// <summary>
	/// Set when the control reports a pending storage arrange, and cleared after one RequestItem
	/// has jumped to the arranged page.
	/// </summary>
	private bool					mHasArrange = false;
	private ItemBagFilter		m_CurFilterType;
	
	private ItemBagSort			mSort = new ItemBagSort();
	/// <summary>
	/// A non-empty value switches list building from the category filter to a name search.
	/// </summary>
	private string				mSearchName = string.Empty;
	/// <summary>
	/// Local copy of the control's arrange targets, passed to SortArrange on every list build.
	/// </summary>
	private List<MoveItemInfo>	mListDestInfo = new List<MoveItemInfo>();

	/// <summary>
	/// Write-only switch for the loading spinner and its input-blocking collider; a missing
	/// reference only logs a warning.
	/// </summary>
	public bool Loading
	{
		set
		{
            if (null != mLoadingAni) mLoadingAni.gameObject.SetActive(value);
			else Debug.LogWarning("Can not find mall goods loading animation");

            if (null != mLoadingBlock) mLoadingBlock.gameObject.SetActive(value);
            else Debug.LogWarning("Can not find mall goods loading Block");
        }	
	}


	public ItemBagControl ItemBagCtrl
	{
		get
		{
			return m_ItemBagControl;
		}
	}


	// Use this for initialization
	void Awake () 
	{
        // Hide the loading overlay until the first page request turns it on.
        Loading = false;		
	}
    
	public void SetBagItem(PlayerItem playerItem)
	{ 
		m_PlayerItem = playerItem;
	}

	public void SetTotalCount(int totalCount)
	{
		mTotalCount = totalCount;
	}

	/// <summary>
	/// Clears the request unit whatever unit is passed in; each cell calls this from its own
	/// OnDestroy.
	/// </summary>
	public void DestorySearch(ItemBag_StoreItemUnit unit)
	{
		m_RequestUnit = null;
	}

	// Item cell use grid to seach item info
	public void RequestSearch(ItemBag_StoreItemUnit unit)
	{
		// Adopt the cell's page size so later page maths matches what the cell can show, then
		// serve the page it currently points at.
		m_RequestUnit		= unit;
        m_PerPageCount      = unit.ItemCount;

        RequestItem(unit.ItemPage, unit.ItemCount);
	}


	// refresh item cell by filter type
	public void RefreshGrid(ItemBagFilter filterType, bool bViolent
							)
	{
		// Take the control's arrange targets into the local copy and clear them on the control, so
		// they are consumed by this refresh only.
		if (null != m_ItemBagControl)
		{
			mHasArrange = m_ItemBagControl.NeedArrange(ItemBagControl.ItemBagCategory.Store);
			if (mHasArrange)
			{
				mListDestInfo.Clear();
				mListDestInfo.AddRange(m_ItemBagControl.ListDestInfo);
				m_ItemBagControl.ClearDestInfo();
			}
		}
		
		// Rebuild only on a real filter change or when forced; either way, a pending name search
		// is dropped.
		if (m_CurFilterType != filterType
			|| bViolent)
		{
            mSearchName = string.Empty;
			m_CurFilterType = filterType;

			if (mHasInited)
			{
				ReInitList();
			}
			else
			{
				// On first use, the grid is built with InitGrid(2) and the page size is seeded to
				// the same 2 until a cell reports its own ItemCount.
				m_PerPageCount = 2;

				mHasInited = true;
				InitList(2);
			}
		}
	}

    public void ResetByName(string searchName)
    {
        mSearchName = searchName;
        // Max matches no CheckFilter case, so the next RefreshGrid call with any real filter is
        // seen as a change and clears the search.
        m_CurFilterType = ItemBagFilter.Max;
        ReInitList();
    }

    /// <summary>
    /// True when at least one storage item's name contains the text; an empty name always gives
    /// false.
    /// </summary>
    public bool HasSearchResult(string searchName)
    {
        bool iResult = false;

        List<LoveDance.Client.Network.Item.CItemBase> list = GetSearchList(searchName);
        if(list.Count != 0)
        {
            iResult = true;
        }

        return iResult;
    }

	// reset cell gird
	private void InitList(int nPage)
	{
		mOverlappedGrid.InitGrid(nPage);		
	}

	public void ReInitList()
	{
		mOverlappedGrid.ReInitGrid();
	}

	public void RefreshState()
	{
		if (null != m_RequestUnit)
		{
			m_RequestUnit.RefresItemDetialInfo();
		}
	}

	// update cell page 
	public void UpdatePageLabel(int curPage, int totalPage)
	{
		// curPage is zero-based, so page 0 of 3 is shown as "1/3".
		mLabelPage.text = string.Format("{0}/{1}", curPage + 1, totalPage);
	}
	

	public void RefreshPage()
	{
		mOverlappedGrid.RefreshCell();
	}




	// cell item list 
	private List<CItemBase> GetCurrentItems()
	{
		// A search replaces the category filter entirely; its result has neither padding slots nor
		// the trailing null.
		List<CItemBase> itemList = new List<CItemBase>();
		if (string.IsNullOrEmpty(mSearchName))
		{
			itemList = GetFilterItems((int)m_CurFilterType);
		}
		else
		{
			itemList = GetSearchList(mSearchName);			
		}
		return itemList;
	}

    private List<CItemBase> GetSearchList(string searchName)
    {
        List<CItemBase> itemList = new List<CItemBase>();

        // The guard tests the given name, so an empty name matches nothing.
        if (!string.IsNullOrEmpty(searchName))
        {
            // The search runs over the ALL list, which already excludes pet eggs and pet items and
            // is sorted. Padding slots and the trailing null are skipped by the null checks below.
            // The match is a case-sensitive substring test on the item name.
            List<CItemBase> filterItemList = GetFilterItems((int)ItemBagFilter.ALL);
            for (int i = 0; i < filterItemList.Count; ++i)
            {
                if (filterItemList[i] != null && filterItemList[i].ItemInfo != null)
                {
                    if (filterItemList[i].ItemInfo.m_strName.Contains(searchName))
                    {
                        itemList.Add(filterItemList[i]);
                    }
                }
            }
        }

        return itemList;
    }

	/// <summary>
	/// Builds the ordered list for one filter. It keeps valid storage items that pass CheckFilter,
	/// sorts them, then applies the arrange targets. For ALL it pads with empty items up to
	/// mTotalCount, and it always appends one null. Example: with 5 matches and mTotalCount 8, the
	/// result is 5 items, 3 blanks and a null, giving 9 entries.
	/// </summary>
	private List<CItemBase>	GetFilterItems(int filterType)
	{
		List<CItemBase> itemList = new List<CItemBase>();

		Item_Column column = Item_Column.ItemBagColumn_Storage;
		
		List<CItemBase> itemBagList = m_PlayerItem.GetItemList(column);
		
		// get filted items
		int itemCountInBag = itemBagList.Count;
		for (int i = 0; i < itemCountInBag; ++i)
		{
			CItemBase itemBase = itemBagList[i];

			if (itemBase != null && itemBase.IsValid() && CheckFilter(filterType, ref itemBase))	
			{
				itemList.Add(itemBase);
			}
		}

		// sort items
		mSort.Sort(itemList);

		mSort.SortArrange(itemList, mListDestInfo);

		// add default item for fix page 
		if ((int)filterType == (int)ItemBagFilter.ALL
			&& mTotalCount > itemList.Count)
		{
			for (int index = itemList.Count; index < mTotalCount; ++index)
			{
				itemList.Add(new CItemBase());
			}
		}

		// add a null item at the bottom
		itemList.Add(null);

		return itemList;
	}

	// check item filter by type
	private bool CheckFilter(int filterType,
							ref CItemBase itemBase
							)
	{
		// Maps a filter to item-type tests. ItemInfo is read without a check, so it must be
		// non-null. Any value without a case, such as Max, admits nothing.
		bool isAdd = false;
		switch((ItemBagFilter)filterType)
		{
			case ItemBagFilter.ALL:
			{
                if (!itemBase.ItemInfo.IsPetEggExpandable() && !itemBase.ItemInfo.IsPetItemExpandable())
                {
                    isAdd = true;
                }
			}
			break;
			case ItemBagFilter.HAIR:
			{
				if(itemBase.ItemInfo.IsItemCloth_Type_Hair())
				{
					isAdd = true;
				}
			}
			break;
			case ItemBagFilter.JACKET:
			{
				if(itemBase.ItemInfo.IsItemCloth_Type_Body() || itemBase.ItemInfo.IsItemCloth_Type_Suit())
				{
					isAdd = true;
				}
			}
			break;
			case ItemBagFilter.PANT:
			{
				if(itemBase.ItemInfo.IsItemCloth_Type_Leg())
				{
					isAdd = true;
				}
			}
			break;
			case ItemBagFilter.SHOES:
			{
				if(itemBase.ItemInfo.IsItemCloth_Type_Feet())
				{
					isAdd = true;
				}
			}
			break;
			case ItemBagFilter.PROPS:
			{
                if (itemBase.ItemInfo.IsExpandable() && !itemBase.ItemInfo.IsPetEggExpandable() && !itemBase.ItemInfo.IsPetItemExpandable())
				{
					isAdd = true;
				}
			}
			break;
			case ItemBagFilter.BADGE:
			{
				if(itemBase.ItemInfo.IsBadge())
				{
					isAdd = true;
				}
			}
			break;
			case ItemBagFilter.HANDWING:
			{
				if(itemBase.ItemInfo.IsItemCloth_Type_Wing() || itemBase.ItemInfo.IsItemCloth_Type_LeftHand() || itemBase.ItemInfo.IsItemCloth_Type_RightHand())
				{
					isAdd = true;
				}
			}
			break;
			case ItemBagFilter.OTHER:
			{
				if(itemBase.ItemInfo.IsItemCloth_Type_Shoulders() || itemBase.ItemInfo.IsItemCloth_Type_Wrist() ||
					itemBase.ItemInfo.IsItemCloth_Type_Face() ||itemBase.ItemInfo.IsItemCapsule_Type_Cap() || 
					itemBase.ItemInfo.IsItemCloth_Type_Facial_Content() || itemBase.ItemInfo.IsItemCloth_Type_Gloves() 
					|| itemBase.ItemInfo.IsItemCloth_Type_Hip() || itemBase.ItemInfo.IsItemCloth_Type_Skin() 
					|| itemBase.ItemInfo.IsItemCloth_Type_Socks())					
				{
					isAdd = true;
				}
			}
			break;
            case ItemBagFilter.WEDDINGRING:
            {
                if(itemBase.ItemInfo.IsWeddingRing())
                {
                    isAdd = true;
                }
            }
            break;
            case ItemBagFilter.VEHICLE:
            {
                if(itemBase.ItemInfo.IsVehicle())
                {
                    isAdd = true;
                }
            }
            break;
			default:
			break;
		}

		return isAdd;
	}

	// set increse item cell index
	private void RequestItem(int page, int count)
	{
		// Chooses the page index and slices it. The order of cases is: the list fits on one page,
		// the storage long-press guide step, a pending arrange, and storage capacity growth. A
		// requested page outside 0..last is then clamped into range.
		List<CItemBase> items = GetCurrentItems();
		if (items.Count <= count)
		{
			page = 0;
		}

		// During the long-press guide step, the first entry with ItemInfo becomes the guide
		// target. itemIndex stops at 1, so GetPage(1, count) gives page 0 whenever count is above
		// 1.
		if (m_ItemBagControl.BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.StorageStartLongPress)
		{
			int itemIndex = 0;
			bool hasItem = false;
			for (int i = 0, iCount = items.Count; i < iCount; ++i)
			{
				CItemBase itemBase = items[i];
                if (null != itemBase && null != itemBase.ItemInfo)
				{
					hasItem = true;
                    itemIndex++;
					
					m_ItemBagControl.BagGuide.GuideItem = itemBase.ItemInfo.m_nType;
					
					break;
				}
			}

			if (hasItem)
			{
				page = GetPage(itemIndex, count);
			}
		}
		else if (mHasArrange)
		{
			// Counts entries with real item info and jumps to the page holding the last of them.
			// With 20 such items and 9 per page, 20/9 = 2 with remainder 2, so page 2.
			int itemInArrangeCount = 0;
			for (int i = 0; i < items.Count; ++i)
			{
                if (items[i] != null && items[i].ItemInfo != null)
				{
                    itemInArrangeCount ++;
				}
			}

			page = GetPage(itemInArrangeCount, count);

			mHasArrange = false;
		}
		else if (m_ItemBagControl.AddStorageCapacity())
		{
			// Jumps to the page holding the list's last entry (the trailing null). 19 entries at 9
			// per page gives page 2.
			page = GetPage(items.Count, count);
		}

		// An empty-enough list gives GetPage = -1, so the Mathf.Max keeps the clamped page at 0.
		int maxPageIndex = GetPage(items.Count, count);
		if (page > maxPageIndex || page < 0)
		{
			page = Mathf.Max(maxPageIndex, 0);
		}

		List<CItemBase> currPageItems = new List<CItemBase>();
		// Copies at most count entries starting at page*count, and stops at the first index past
		// the list end.
		for (int index = page * count; index < page * count + count; ++index)
		{
			if(index >= 0 && index < items.Count)
			{
				currPageItems.Add(items[index]);
			}
			else
			{
				break;
			}
		}

		// Cancels any earlier page load so a slower, older request cannot overwrite this page.
		StopAllCoroutines();
		StartCoroutine(InitList(page, items.Count, currPageItems));
	}


	/// <summary>
	/// Zero-based page that holds the index-th item, counting from 1. Examples: 9 at 9 per page
	/// gives 0, 10 gives 1, and 0 gives -1. count must be non-zero.
	/// </summary>
	private int GetPage(int index, int count)
	{
		int page = index / count;
		if (index % count == 0)
		{
			page--;
		}
		return page;
	}

	private System.Collections.IEnumerator InitList(int page, int total, List<CItemBase> itemlist)
	{
		// Waits until RefreshGrid has initialised the grid. m_RequestUnit must still be set when
		// the wait ends.
		while (!mHasInited)
		{
			yield return null;
		}

		
		System.Collections.IEnumerator itor = m_RequestUnit.InitItems(page, total, itemlist);
		while(itor.MoveNext())
		{
			yield return null;
		}


        int totalCount      = total;
        int curPageCount    = m_PerPageCount == 0 ? 1 : m_PerPageCount;
        // Ceiling division: 19 entries at 9 per page gives 3 pages. An empty total is shown as one
        // page.
        int totalPage       = totalCount % curPageCount == 0 ? totalCount / curPageCount : totalCount / curPageCount + 1;

        if (totalPage == 0)
        {
            totalPage++;
        }

        // Overwrites the plain "x/y" text written by UpdatePageLabel during InitItems with the
        // localised page tip.
        mLabelPage.text = SystemTips.GetTipsContent("ItemBag_Page", new string[] { string.Empty, (page + 1).ToString(), totalPage.ToString() });
		Loading = false;		
	}

}
