/*
 * Fills one page cell of the overlapped grid from a fixed pool of item slots. On creation it takes
 * m_GoodsCount items from a drag-panel cache and gives each the grid's handler. When the cell is
 * selected, InitUnitGoods clears every slot, waits for the frame's end and fills the slots for
 * that page from the grid's list. It then reports the page and total page count to the parent grid
 * and page label. Show and hide toggle slot visibility, and hiding releases every slot's icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Handbook;
using LoveDance.Client.Data.Item;

using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic;
using LoveDance.Client.Common;
using LoveDance.Client.Network.SystemSetting;

[RequireComponent(typeof(UISimpleGrid))]
public class HandbookUI_ClothLibraryUnit : UIOverlappedCell
{	
	[SerializeField]
	private GameObject m_ItemPrefab;
	[SerializeField]
	private UISimpleGrid m_SimpleGrid;
	/// <summary>
	/// Slots per page; Awake raises values below 1 to 1, which also keeps the page arithmetic from
	/// dividing by zero.
	/// </summary>
	[SerializeField]
	private int m_GoodsCount = 8;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	int mShowCount = 0;
	
	HandbookUI_ClothLibraryItem[] mItemArr;

	HandbookUI_ClothLibraryGrid mItemGrid;

	DragpanelItemCache<HandbookUI_ClothLibraryItem> m_ItemCache;

	public int Page
	{
		get
		{
			return mCellIndex;
		}
	}

	// Use this for initialization
	void Awake ()
	{
		if(m_GoodsCount < 1)
		{
			m_GoodsCount = 1;
		}
	}

	void OnDisable()
	{
		OnCellHide();
	}

	public override void OnCellCreate(UIOverlappedGrid parent , int nCellIndex)
	{
		mParentGrid = parent;
		// The cell starts at index 0 whatever nCellIndex is passed; OnCellShow and InitUnitGoods
		// set the real page later.
		mCellIndex = 0;
		mShowCount = 0;
		mItemGrid = parent.GetComponent<HandbookUI_ClothLibraryGrid>();
		
		CreateGoods();
	}
	
	public override void OnCellSelect(int nCellIndex)
	{
		// Filling runs only when the requested index matches the page set by the last show;
		// otherwise an error is logged and nothing loads.
		if(mCellIndex == nCellIndex)
		{
			if (mItemGrid != null)
			{
				StartCoroutine(InitUnitGoods(mCellIndex, mItemGrid.TotalGoodsCount, mItemGrid.InfoList));
			}
			else
			{
				Debug.LogError("ClothEffect_LibraryGrid can not be null in ClothEffect_LibraryUnit OnCellSelect.");
			}
		}
		else
		{
			Debug.LogError("Overlapped cell select error!");
		}
	}
	
	public override void OnCellRefresh(int nCellIndex)
	{
		if(mCellIndex == nCellIndex)
        {
			if (mItemGrid != null)
			{
				for (int i = 0; i < mShowCount; ++i)
				{
					HandbookUI_ClothLibraryItem item = mItemArr[i].GetComponent<HandbookUI_ClothLibraryItem>();
					if (item != null)
					{
						item.RefreshItem();
					}
				}
			}
            else
			{
				Debug.LogError("mItemGrid can not be null in ClothEffect_LibraryUnit OnCellRefresh.");
			}
        }
		else
		{
			Debug.LogError("Overlapped cell refresh error!");
		}
	}

	public override void OnCellShow(int nCellIndex)
	{
		mCellIndex = nCellIndex;
		if (mItemGrid != null)
		{
			mItemGrid.Loading = true;
			int i = 0;
			// Only the first mShowCount slots hold items and are shown; the remaining slots up to
			// m_GoodsCount are hidden.
			for (; i < mShowCount; ++i)
			{
				HandbookUI_ClothLibraryItem item = mItemArr[i].GetComponent<HandbookUI_ClothLibraryItem>();
				if (item != null)
				{
					item.RefreshItem();
				}
				mItemArr[i].gameObject.SetActive(true);
			}
			
			for (; i < m_GoodsCount; ++i)
			{
				mItemArr[i].gameObject.SetActive(false);
			}
			mItemGrid.Loading = false;
		}
		else
		{
			Debug.LogError("mItemGrid can not be null in HandbookUI_ClothLibraryUnit OnCellRefresh.");
		}
	}
	
	public override void OnCellHide()
	{
		mCellIndex = 0;
		mShowCount = 0;
		
		for(int i =0;i<m_GoodsCount;i++)
		{
			HandbookUI_ClothLibraryItem item = mItemArr[i].GetComponent<HandbookUI_ClothLibraryItem>();
			if (item != null)
			{
				item.DestroyItem();
			}
			mItemArr[i].gameObject.SetActive(false);
		}
	}

	void CreateGoods()
	{
		// The mItemArr check makes slot creation run once, so repeated creation takes nothing more
		// from the cache.
		if (m_ItemPrefab != null && mItemArr == null)
		{
			mItemArr = new HandbookUI_ClothLibraryItem[m_GoodsCount];
			if (null == m_ItemCache) {
				m_ItemCache = new DragpanelItemCache<HandbookUI_ClothLibraryItem>(m_ItemPrefab, m_SimpleGrid, m_Shifting);
			}

			for(int i = 0; i < m_GoodsCount; ++i)
			{
				HandbookUI_ClothLibraryItem ctrl = m_ItemCache.OccupyItem();
				if (null != ctrl)
				{
					mItemArr[i] = ctrl;

					// Items already initialised by an earlier occupant keep their existing
					// handler.
					if (!ctrl.HasInit() && mItemGrid != null) {
						ctrl.SetHandbook_LibraryHandler(mItemGrid.Handbook_ClothLibraryHandler);
					}
				}
			}
		}
	}

	public IEnumerator InitUnitGoods(int curPage, int nTotalCount, List<CHandbookInfo> infoList)
	{
		if (mItemGrid != null) {
			mItemGrid.Loading = true;
		}
		// Example with 8 slots and 19 items: page 2 gives startIndex 16 and endIndex 23, which is
		// clipped to 18, so 3 items show.
		int startIndex = curPage * m_GoodsCount;
		
		int endIndex = startIndex + m_GoodsCount - 1;
		if (endIndex >= nTotalCount)
		{
			endIndex = nTotalCount - 1;
		}
		
		// If startIndex is at or past the item count, this is zero or negative and no slot is
		// filled.
		mShowCount = endIndex - startIndex + 1;
		for(int i = 0; i < mItemArr.Length; i++)
		{
			HandbookUI_ClothLibraryItem item = mItemArr[i];
			if (item != null)
			{
				item.DestroyItem();
				item.gameObject.SetActive(false);
			}
			
		}
		// The slots stay cleared and hidden for the rest of this frame; filling resumes once it
		// ends.
		yield return new WaitForEndOfFrame();
		for(int nIndex = 0; nIndex < mShowCount; nIndex++)
		{
			mItemArr[nIndex].gameObject.SetActive(true);
			HandbookUI_ClothLibraryItem curGoodsItem = mItemArr[nIndex].GetComponent<HandbookUI_ClothLibraryItem>();
			if (curGoodsItem != null)
			{
				curGoodsItem.InitItem(infoList[startIndex + nIndex]);
            }
		}
		
		mCellIndex = curPage;
		// Rounds up: 19 items at 8 per page give 18/8+1 = 3 pages; zero items give 1, since -1/8
		// truncates to 0.
		int nTotalPage = (nTotalCount - 1)/m_GoodsCount + 1;
		
		if(mParentGrid != null)
		{
			mParentGrid.SyncCell(curPage , nTotalPage);
		}

		if (mItemGrid != null) {
			mItemGrid.UpdatePageLabel(curPage, nTotalPage);
			mItemGrid.Loading = false;
		}
	}
}
