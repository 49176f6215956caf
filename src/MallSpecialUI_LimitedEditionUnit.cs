/*
 * One page cell of the overlapped grid, holding up to m_LimitedEditionItemCount offer slots. When
 * the grid selects or refreshes it, the cell turns on the list's loading state and asks the panel
 * controller for its page via RequestSearch. The controller later calls InitLimitedEditions, which
 * fills the slots from a pooled cache, syncs the grid's page position and count, and ends loading.
 * Hiding or disabling the cell empties it and detaches it from the controller.
 */
using UnityEngine;
using System.Collections.Generic;

using LoveDance.Client.Network.Mall;

public class MallSpecialUI_LimitedEditionUnit : UIOverlappedCell
{
	[SerializeField]
	private UISimpleGrid		m_SimpleGrid;
	[SerializeField]
	private GameObject			m_LimitedEditionItemPrefab;

	private int m_ShowCount;
	private MallSpecialUI_LimitedEdition m_Control;
	private MallSpecialUI_LimitedEditionList m_LimitedEditionList;
	
	[SerializeField]
	private int	m_LimitedEditionItemCount					= 4;
	public int LimitedEditionItemCount
	{
		get { return m_LimitedEditionItemCount; }
	}
	
	/// <summary>
	/// The page index this cell shows, taken from mCellIndex.
	/// </summary>
	public int LimitedEditionPage
	{
		get { return mCellIndex; }
	}

	[SerializeField]
	private Vector3		m_Shifting						= Vector3.zero;
	private DragpanelItemCache<MallSpecialUI_LimitedEditionItem> m_ItemCache;
	
	#region UI Logic
	
	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid				= parent;
		mCellIndex				= 0;

		// Both are looked up in the parent hierarchy, so the cell must sit under the panel and the
		// list.
		m_Control				= NGUITools.FindInParents<MallSpecialUI_LimitedEdition>(gameObject);
		m_LimitedEditionList	= NGUITools.FindInParents<MallSpecialUI_LimitedEditionList>(gameObject);
    }

	/// <summary>
	/// Acts only when asked for the page this cell already holds; a mismatch is logged.
	/// </summary>
	public override void OnCellSelect(int nCellIndex)
	{
		if (mCellIndex == nCellIndex)
		{
			if (m_LimitedEditionList != null)
			{
				m_LimitedEditionList.Loading	= true;
			}

			RequestInit();
		}
		else //Overlapped cell select error!
			Debug.LogError("Overlapped cell select error!");
    }

	public override void OnCellRefresh(int nCellIndex)
	{
		m_ShowCount				= 0;
		if (mCellIndex == nCellIndex)
		{
	        if (m_LimitedEditionList != null)
	        {
                m_LimitedEditionList.Loading = true;
	        }
	        
			RequestInit();
		}
		else //Overlapped cell refresh error!
			Debug.LogError("Overlapped cell refresh error!");
    }

	public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;

        if (m_LimitedEditionList != null)
        {
            m_LimitedEditionList.Loading = false;
        }
    }

	public override void OnCellHide()
	{
		mCellIndex			= 0;
		m_ShowCount			= 0;
		// 取消请求
		if (m_Control != null)
		{
			m_Control.DestorySearch(this);
		}

		HideAllGBItem();
	}

	public void InitLimitedEditions(int nCurPage, int nTotalCount, List<LimitedEditionItem> gbList)
	{
        if (m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<MallSpecialUI_LimitedEditionItem>(m_LimitedEditionItemPrefab, m_SimpleGrid, m_Shifting);
		}

		HideAllGBItem();
		// Shows at most one page of items, even if more are passed.
		m_ShowCount	= m_LimitedEditionItemCount > gbList.Count ? gbList.Count : m_LimitedEditionItemCount;
		for (int i = 0; i < m_ShowCount; ++i)
		{
            MallSpecialUI_LimitedEditionItem item = m_ItemCache.OccupyItem();
			if (item != null)
			{
				item.UpdateItem(gbList[i], m_Control);
			}
		}
		// mCellIndex keeps the page as received, and only the value passed to SyncCell is clamped.
		// For example, 10 items at 4 per page give 3 pages, so page 5 is synced as page 2.
		mCellIndex				= nCurPage;
		int pageCount			= nTotalCount % m_LimitedEditionItemCount == 0 ? nTotalCount / m_LimitedEditionItemCount
																	: nTotalCount / m_LimitedEditionItemCount + 1;
		if (nCurPage >= pageCount)
		{
			nCurPage			= pageCount - 1;
		}
		if (mParentGrid != null)
		{
			mParentGrid.SyncCell(nCurPage, pageCount);
		}

		if (m_LimitedEditionList != null)
		{
			m_LimitedEditionList.Loading	= false;
		}
	}

	#endregion
	
	#region Unity
	
	void Awake()
	{
		// Keeps at least one item per page so the page-count divisions here and in the panel never
		// divide by zero.
		if (m_LimitedEditionItemCount < 1)
		{
			m_LimitedEditionItemCount	= 1;
		}
	}

	void OnDisable()
	{
		OnCellHide();
	}

	void OnDestory()
	{
		if (m_Control != null)
		{
			m_Control.DestorySearch(this);
		}
	}
	
	#endregion
	
	
	private void RequestInit()
	{
        if (m_Control != null)
        {
            m_Control.RequestSearch(this);
        }
	}

	private void HideAllGBItem()
	{
		if (m_ItemCache != null)
		{
			m_ItemCache.ResetCache();
		}
	}
}
