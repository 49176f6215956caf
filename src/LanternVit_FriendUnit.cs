/*
 * One page cell in the overlapped grid, with mCellIndex used as its page index. When selected, it
 * shows the loading indicator and asks LanternVit_FriendGrid for its page. The grid then runs
 * InitFriends with that page's ids, which fills rows from the item cache and syncs the parent
 * grid's page count. Hiding or disabling the cell returns its rows to the cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Network.Lantern;

[RequireComponent(typeof(UISimpleGrid))]
public class LanternVit_FriendUnit : UIOverlappedCell{
	[SerializeField]
	private int 					m_nMaxShowCount     = 5;
	[SerializeField]
	private UISimpleGrid			m_SimpleGrid		= null;
	[SerializeField]
	private GameObject				m_FriendPrefab		= null;
	[SerializeField]
	private Vector3					m_Shifting          = Vector3.zero;
	
	private int						m_ShowCount			= 0;
	public int						MaxShowCount{ get{ return m_nMaxShowCount; } }
	public int						CurPageIndex{ get{return mCellIndex; } }
	private LanternVit_FriendList	m_FriendList		= null;
	private DragpanelItemCache<LanternVit_FriendItem> m_ItemCache    = null;
	private DragpanelItemCache<LanternVit_FriendItem> ItemCache
	{
		get
		{
			if(null == m_ItemCache)
			{
                m_ItemCache = new DragpanelItemCache<LanternVit_FriendItem>(m_FriendPrefab, m_SimpleGrid, m_Shifting);
			}
			return m_ItemCache;
		}
	}
	
	
	/// <summary>
	/// Clamped to at least 1 so the page division in InitFriends and the slicing in RequestSearch
	/// never divide or step by zero.
	/// </summary>
	void  Awake()
	{
		if(1 > m_nMaxShowCount)
		{
			m_nMaxShowCount = 1;
		}
	}
	
	private void OnDisable()
	{
		OnCellHide();
	}
	
	/// <summary>
	/// The index is forced to 0 whatever nCellIndex is. OnCellShow and InitFriends set the real
	/// page later.
	/// </summary>
	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		mCellIndex = 0;	
		m_FriendList = parent.gameObject.GetComponent<LanternVit_FriendList>();

	}
	
	/// <summary>
	/// A mismatched index only logs an error, so no page is requested.
	/// </summary>
	public override void OnCellSelect(int nCellIndex)
	{
		if (mCellIndex == nCellIndex)
		{
			if(null != m_FriendList)
			{
				m_FriendList.IsLoading = true;
				LanternVit_FriendGrid friendGrid = m_FriendList.VitFriendGrid;
				if(null != friendGrid)
				{
					friendGrid.RequestSearch(this);
				}
			}
		}
		else
		{
			Debug.LogError("Overlapped cell select error!");
		}
	}
	
	public override void OnCellRefresh(int nCellIndex)
	{
        m_ShowCount = 0;
	}
	
	public override void OnCellShow(int nCellIndex)
	{
		mCellIndex = nCellIndex;
	}
	
	public override void OnCellHide()
	{
		mCellIndex = 0;
		m_ShowCount = 0;
		ItemCache.ResetCache();
	}

	/// <summary>
	/// Rows are capped at the max: 7 ids with a max of 5 build 5 rows. The total page count rounds
	/// up, so 12 ids give 3, while 0 ids give 0 here. The single yield makes the caller's loop wait
	/// one frame.
	/// </summary>
	public IEnumerator InitFriends(int nCurPage, int nTotalCount, List<uint> userList, LanternVitControl control)
	{
		ItemCache.ResetCache();
		
		m_ShowCount = ((m_nMaxShowCount > userList.Count) ? userList.Count : m_nMaxShowCount);
		
		for (int i = 0; i < m_ShowCount; i++)
		{
			LanternVit_FriendItem item = ItemCache.OccupyItem();
			if (item != null)
			{
				item.InitFriendItem(userList[i], control);
			}
			else
			{
				Debug.LogError("LanternGift_FriendUnit,InitFriends,Fail to OccupyItem(),index:"+i);
			}
		}
		mCellIndex = nCurPage;
		int nTotalPage = ((0 == (nTotalCount)%m_nMaxShowCount) ? (nTotalCount)/ m_nMaxShowCount : (nTotalCount) / m_nMaxShowCount + 1);
		if (mParentGrid != null)
		{
			mParentGrid.SyncCell(nCurPage, nTotalPage);
		}
		yield return null;
	}
	
}
