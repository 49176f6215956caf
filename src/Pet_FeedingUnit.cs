using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Logic;

/// <summary>
/// One page of feeding items, filled from a search the feeding window answers through InitFeedList.
/// </summary>
public class Pet_FeedingUnit : UIOverlappedCell 
{
	[SerializeField] private UISimpleGrid					m_SimpleGrid		= null;
	[SerializeField] private GameObject						m_GoFeedItemPrefab	= null;
	/// <summary>
	/// Items per page. Awake raises values below 1 to 1, so the division in InitFeedList never
	/// divides by zero.
	/// </summary>
	[SerializeField] private int							m_nFeedItemCount	= 8;
	[SerializeField] private Vector3						m_VectShifting		= Vector3.zero;
	
	private int												m_nShowCount		= 0;
	private Pet_FeedingWnd									m_FeedingControl	= null;
	private Pet_FeedingList									m_FeedingList		= null;
	
	/// Cache item query.
	private DragpanelItemCache<Pet_FeedingItem>				m_ItemCache			= null;
	
	public int FeedingPage
	{
		get { return mCellIndex; }
	}
	
	public int FeedingCount
	{
		get { return m_nFeedItemCount; }
	}
	
	/// <summary>
	/// Override overlapped cell interface
	/// Called when the cell is created.
	/// </summary>
	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		mCellIndex = 0;
		
		m_FeedingControl = NGUITools.FindInParents<Pet_FeedingWnd>(gameObject);
		m_FeedingList = NGUITools.FindInParents<Pet_FeedingList>(gameObject);
	}
	
	/// <summary>
	/// Called when the cell is displayed.
	/// </summary>
	public override void OnCellSelect(int nCellIndex)
	{
		if(mCellIndex == nCellIndex)
		{
			if(m_FeedingList != null)
			{
				m_FeedingList.Loading = true;
			}
			
			RequestInit();
		}
		else
		{
			Debug.LogError("Overlapped cell select error!");
		}
	}
	
	/// <summary>
	/// Called when the cell is refreshed.
	/// </summary>
	public override void OnCellRefresh(int nCellIndex)
	{
		// The count is reset before the index check, so it is cleared even when the refresh is
		// rejected.
		m_nShowCount = 0;
		if(mCellIndex == nCellIndex)
		{
			if(m_FeedingList != null)
			{
				m_FeedingList.Loading = true;
			}
			
			RequestInit();
		}
		else
		{
			Debug.LogError("Overlapped cell refresh error!");
		}
	}
	
	/// <summary>
	/// Called when this cell is unique displayed (call from overlapped gird).
	/// </summary>
	public override void OnCellShow(int nCellIndex)
	{
		mCellIndex = nCellIndex;
		
		if(m_FeedingList != null)
		{
			m_FeedingList.Loading = false;
		}
	}
	
	/// <summary>
	/// Called when this cell is hide.
	/// </summary>
	public override void OnCellHide()
	{
		mCellIndex = 0;
		m_nShowCount = 0;
		
		if (m_FeedingControl != null)
		{
			// Cancels any pending search for this cell so a late reply cannot fill a hidden page.
			m_FeedingControl.DestorySearch(this);
		}
		
		if (m_ItemCache != null)
		{
			m_ItemCache.ResetCache();
		}
	}
	
	/// <summary>
	/// Public method.
	/// </summary>
	public void InitFeedList(int curPage, int totalCount, List<uint> itemList)
	{
		if(m_FeedingList != null)
		{
			m_FeedingList.Loading = false;
		}
		
		// Init then item cache.
		if (m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<Pet_FeedingItem>(m_GoFeedItemPrefab, m_SimpleGrid, m_VectShifting);
		}
		m_ItemCache.ResetCache();
		
		// Shows at most one page of items. A shorter list shows every entry.
		m_nShowCount = m_nFeedItemCount > itemList.Count ? itemList.Count : m_nFeedItemCount;
		for(int i = 0; i < m_nShowCount; ++i)
		{
			Pet_FeedingItem item = m_ItemCache.OccupyItem();
			if (item != null)
			{
				item.InitFeedingItem(itemList[i], m_FeedingControl);
			}
		}
		
		// The page is set before the grid sync so FeedingPage matches the data shown.
		mCellIndex = curPage;
        // Rounds up. 17 items at 8 per page gives 3 pages. A total of 0 gives 0 pages.
        int maxPage = totalCount % m_nFeedItemCount == 0 ? totalCount / m_nFeedItemCount : (totalCount / m_nFeedItemCount + 1);
        if (mParentGrid != null)
		{
            mParentGrid.SyncCell(curPage, maxPage);
		}
	}
	
	/// <summary>
	/// Private method
	/// </summary>
	void Awake()
	{
		// m_nFeedItemCount should be at least 1.
		if (m_nFeedItemCount < 1)	m_nFeedItemCount = 1;
	}
	
	/// <summary>
	/// The name is not Unity's OnDestroy, so Unity never calls this.
	/// </summary>
	void OnDestory()
	{
		if (m_FeedingControl != null)
		{
			m_FeedingControl.DestorySearch(this);
		}
	}
	
	void RequestInit()
	{
		if (m_FeedingControl != null)
		{
			m_FeedingControl.RequestSearch(this);
		}
	}
}
