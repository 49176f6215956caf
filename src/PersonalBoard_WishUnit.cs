/*
 * Acts as one page cell of the overlapped wish grid and holds up to m_nWishCount
 * PersonalBoard_WishItem entries. The parent PersonalBoard_WishControl and PersonalBoard_WishList
 * are found when the cell is created. On select or refresh, the cell turns on the list's loading
 * state and asks the control to search for its page. InitWishList takes that page number, the
 * total wish count and the item IDs; it fills items from a cache and reports the page count to the
 * parent grid. Hiding the cell drops its search at the control and returns its items to the cache.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LoveDance.Client.Data.Item;
using UnityEngine;

public class PersonalBoard_WishUnit : UIOverlappedCell
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_GoWishPrefab;
    [SerializeField]
    private int m_nWishCount = 6;
    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;
    private int m_nShowCount;
    private PersonalBoard_WishControl m_WishControl;
    private PersonalBoard_WishList m_WishList;
    private DragpanelItemCache<PersonalBoard_WishItem> m_ItemCache;

    /// <summary>
    /// Equals the cell index, which InitWishList sets to the page number.
    /// </summary>
    public int WishPage
    {
        get
        {
            return base.mCellIndex;
        }
    }

    public int WishCount
    {
        get
        {
            return this.m_nWishCount;
        }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        base.mParentGrid = parent;
        // The index starts at 0 until InitWishList or OnCellShow sets it.
        base.mCellIndex = 0;
        this.m_WishControl = NGUITools.FindInParents<PersonalBoard_WishControl>(base.gameObject);
        this.m_WishList = NGUITools.FindInParents<PersonalBoard_WishList>(base.gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // On an index mismatch, only an error is logged and no search is requested.
        if (base.mCellIndex == nCellIndex)
        {
            if (this.m_WishList != null)
            {
                this.m_WishList.Loading = true;
            }
            this.RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        // The show count is cleared before the page is requested again.
        this.m_nShowCount = 0;
        if (base.mCellIndex == nCellIndex)
        {
            if (this.m_WishList != null)
            {
                this.m_WishList.Loading = true;
            }
            this.RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        base.mCellIndex = nCellIndex;
        if (this.m_WishList != null)
        {
            this.m_WishList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        base.mCellIndex = 0;
        this.m_nShowCount = 0;
        if (this.m_WishControl != null)
        {
            this.m_WishControl.DestorySearch(this);
        }
        this.HideAllItem();
    }

    public void InitWishList(int curPage, int totalCount, List<uint> wishItemIdList)
    {
        if (this.m_WishList != null)
        {
            this.m_WishList.Loading = false;
        }
        if (this.m_ItemCache == null)
        {
            // The cache is created on the first results, from the prefab, the simple grid and the
            // offset.
            this.m_ItemCache = new DragpanelItemCache<PersonalBoard_WishItem>(this.m_GoWishPrefab, this.m_SimpleGrid, this.m_VectShifting);
        }
        this.HideAllItem();
        // Shows the smaller of the page size and the list size. With 6 per page, 4 IDs show 4
        // items, and 9 IDs show only the first 6.
        this.m_nShowCount = (this.m_nWishCount > wishItemIdList.Count) ? wishItemIdList.Count : this.m_nWishCount;
        for (int i = 0; i < this.m_nShowCount; i++)
        {
            PersonalBoard_WishItem item = this.m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.SetWishItemInfo(wishItemIdList[i], this.m_WishControl);
            }
        }
        base.mCellIndex = curPage;
        // Ceiling division for the page count. A total of 13 with 6 per page gives 2 remainder 1,
        // so 3 pages; 12 gives 2 pages; 0 gives 0 pages.
        int count = ((totalCount % this.m_nWishCount) == 0) ? (totalCount / this.m_nWishCount) : ((totalCount / this.m_nWishCount) + 1);
        if (base.mParentGrid != null)
        {
            base.mParentGrid.SyncCell(base.mCellIndex, count);
        }
    }

    private void Awake()
    {
        // Keeps the page size at least 1, which the division in InitWishList relies on.
        if (this.m_nWishCount < 1)
        {
            this.m_nWishCount = 1;
        }
    }

    private void OnDestory()
    {
        if (this.m_WishControl != null)
        {
            this.m_WishControl.DestorySearch(this);
        }
    }

    private void RequestInit()
    {
        if (this.m_WishControl != null)
        {
            this.m_WishControl.RequestSearch(this);
        }
    }

    private void HideAllItem()
    {
        if (this.m_ItemCache != null)
        {
            this.m_ItemCache.ResetCache();
        }
    }
}
