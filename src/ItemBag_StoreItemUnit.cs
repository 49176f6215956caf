/*
 * Shows one page of storage items as a cell of the overlapped grid. It draws m_ItemCount pooled
 * ItemBagStoreItem views. When the grid selects or refreshes the cell, the cell turns on loading
 * and passes itself to ItemBagStoreGrid.RequestSearch, which chooses the page and later runs
 * InitItems. InitItems fills the pooled views, syncs the grid's page position and updates the page
 * label. mCellIndex holds the page index shown, and it is reset to 0 when the cell is created or
 * hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Logic.Role;

public class ItemBag_StoreItemUnit : UIOverlappedCell
{
    [SerializeField] private UISimpleGrid		m_SimpleGrid;
    [SerializeField] private GameObject			m_ItemPrefab;
	/// <summary>
	/// Views per page; Awake raises values below 1 to 1, which keeps the page divisions here and in
	/// the grid away from zero.
	/// </summary>
	[SerializeField] private int				m_ItemCount		= 9;
	[SerializeField] private Vector3			m_Shifting		= Vector3.zero;


	private int						mShowCount	= 0;
	private ItemBagStoreItem[]		mItemArr	= null;
	private ItemBagStoreGrid		mItemGrid	= null;
	private	DragpanelItemCache<ItemBagStoreItem>	m_ItemCache		= null;
    


	public int ItemPage
	{
		get
		{
		    return mCellIndex;
		}
	}

	public int ItemCount
	{
		get
		{
		    return m_ItemCount;
		}
	}

	/// <summary>
	/// Pool is created lazily on first access, so it is never null once read.
	/// </summary>
	private DragpanelItemCache<ItemBagStoreItem> ItemCache
	{
		get
		{
			if(null == m_ItemCache)
			{
				m_ItemCache = new DragpanelItemCache<ItemBagStoreItem>(m_ItemPrefab, m_SimpleGrid, m_Shifting);
			}
			return m_ItemCache;
		}
	}
    
	void Awake()
	{
		if(m_ItemCount < 1)
		{
			m_ItemCount = 1;
		}
	}

	void OnDisable()
	{
		OnCellHide();
	}

	// Reset item list in grid
	void OnDestroy()
	{
		// Lets the grid drop this cell as its pending request target.
		if(null != mItemGrid)
		{
			mItemGrid.DestorySearch(this);
		}
	}

	
	// override methods
	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		// The grid component is expected on the same object as the parent overlapped grid;
		// handlers for the views depend on finding it.
		mParentGrid		= parent;
		mCellIndex		= 0;

		mItemGrid		= parent.GetComponent<ItemBagStoreGrid>();
		CreateItems();
	}
	
	/// <summary>
	/// The select index must equal the page the cell currently holds; a mismatch is only logged.
	/// </summary>
	public override void OnCellSelect(int nCellIndex) 
	{
		if (mCellIndex == nCellIndex)
		{
			if(null != mItemGrid)
			{
				mItemGrid.Loading = true;
			}
			RequestInit();
        }
		else
		{
			Debug.LogError("Overlapped cell select error!");
		}
	}
	
	public override void OnCellRefresh(int nCellIndex)
	{
        mShowCount = 0;
		if (mCellIndex == nCellIndex)
		{
			if(null != mItemGrid)
			{
				mItemGrid.Loading = true;
			}
			RequestInit();			
        }
		else
		{
			Debug.LogError("Overlapped cell refresh error!");
		}
	}
	
	/// <summary>
	/// Only records the page index; content loads through select or refresh.
	/// </summary>
	public override void OnCellShow(int nCellIndex)
	{
		mCellIndex = nCellIndex;
    }
	
	public override void OnCellHide()
	{
        mCellIndex = 0; 
		mShowCount = 0;

		HideAllItem();
	}
	// end

	// clear item cache
	private void HideAllItem()
	{
		if (null != ItemCache)
		{
			ItemCache.ResetCache();
		}
	}

	// create n item control cells
	private void CreateItems()
	{
		// Runs once per cell: only while mItemArr is still null. Each occupied view gets the bag
		// control as its handler.
		if (null != m_ItemPrefab && null == mItemArr)
		{
			mItemArr = new ItemBagStoreItem[m_ItemCount];
			for (int i = 0; i < m_ItemCount; i++)
			{
				ItemBagStoreItem item = ItemCache.OccupyItem();
				if (null != item)
				{
					mItemArr[i] = item;
					
					if(null != mItemGrid)
					{
						item.SetHandler(mItemGrid.ItemBagCtrl);
					}
				}
			}
		}
	}


	// init item by search item list
	public IEnumerator InitItems(int curPage, int nTotalCount, List<CItemBase> itemList)
	{
		// Clears the pool and shows at most m_ItemCount entries of the given slice, then waits for
		// the end of the frame before drawing. The page total uses ceiling division, so 19 entries
		// at 9 per page gives 3 pages. The grid is then synced to the chosen page, and the grid's
		// label and loading are updated.
		if (null != mItemGrid)
		{
			mItemGrid.Loading = true;
		}

		HideAllItem();

		mShowCount = m_ItemCount > itemList.Count ? itemList.Count : m_ItemCount;
		
		yield return new WaitForEndOfFrame();
		
		// set cell item index
		mCellIndex = curPage;

		int nTotalPage = 0;
		if (nTotalCount % m_ItemCount == 0)
		{
			nTotalPage = nTotalCount / m_ItemCount;
		}
		else
		{
			nTotalPage = nTotalCount / m_ItemCount + 1;
		}
		

		for (int i = 0; i < mShowCount; ++i)
		{
			ItemBagStoreItem item = ItemCache.OccupyItem();
			if (null != item)
			{
				item.InitItem(itemList[i]);
			}
		}

		if (null != mParentGrid)
		{
			mParentGrid.SyncCell(curPage, nTotalPage);
		}

		if (null != mItemGrid)
		{
			mItemGrid.UpdatePageLabel(curPage, nTotalPage);
			mItemGrid.Loading = false;
			
		}
	}

	// Search item page count
	private void RequestInit()
    {
		if(null != mItemGrid)
		{
			mItemGrid.RequestSearch(this);
		}
    }

	/// <summary>
	/// Refreshes the data and state of every view currently held by the pool.
	/// </summary>
	public void RefresItemDetialInfo()
    {
		for (int i = 0,count = ItemCache.ItemList.Count; i < count; ++i)
        {
            m_ItemCache.ItemList[i].RefreshItem();
		}
    }
}
