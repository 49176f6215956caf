/*
 * Serves as one page cell of an overlapped grid of lobby rooms. Selecting the cell registers it
 * with the lobby control as a search request. InitRooms, an IEnumerator whose work all happens on
 * its first step, fills up to m_nMaxShowCount items from a lazily built item cache, then sends the
 * current and total page counts to the parent grid's SyncCell. Hiding or disabling the cell resets
 * its index and cache and withdraws the request.
 */
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// A page of the lobby's rooms: when the grid selects it, it asks the lobby for its page and
/// shows the rooms the server sends, six at most.
/// </summary>
[RequireComponent(typeof(UISimpleGrid))]
public class LobbyUI_DRoomUnit : UIOverlappedCell
{
	[SerializeField]
	private int m_nMaxShowCount = 6;
	[SerializeField]
	private UISimpleGrid m_SimpleGrid = null;
	[SerializeField]
	private GameObject m_RoomPrefab = null;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	private DragpanelItemCache<LobbyUI_DRoomItem> m_ItemCache = null;

	public int RoomPage
	{
		get { return mCellIndex; }
	}

	private DragpanelItemCache<LobbyUI_DRoomItem> ItemCache
	{
		get
		{
			if (null == m_ItemCache)
			{
				m_ItemCache = new DragpanelItemCache<LobbyUI_DRoomItem>(m_RoomPrefab, m_SimpleGrid, m_Shifting);
			}
			return m_ItemCache;
		}
	}

	private void OnDisable()
	{
		OnCellHide();
	}

	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		// The index starts at 0 whatever nCellIndex is; OnCellShow and InitRooms set the real
		// page.
		mCellIndex = 0;
	}

	public override void OnCellSelect(int nCellIndex)
	{
		if (LobbyUI_Ctrl.lobbycontrol != null)
		{
			LobbyUI_Ctrl.lobbycontrol.RequestSearch(this);
		}
	}

	public override void OnCellRefresh(int nCellIndex)
	{
	}

	public override void OnCellShow(int nCellIndex)
	{
		mCellIndex = nCellIndex;
	}

	public override void OnCellHide()
	{
		mCellIndex = 0;
		ItemCache.ResetCache();
		if (LobbyUI_Ctrl.lobbycontrol != null)
		{
			LobbyUI_Ctrl.lobbycontrol.DestorySearch(this);
		}
	}

	public IEnumerator InitRooms(int nCurPage, int nTotalCount, List<LobbyRoomInfo> roomList)
	{
		ItemCache.ResetCache();
		int showCount = m_nMaxShowCount > roomList.Count ? roomList.Count : m_nMaxShowCount;
		for (int i = 0; i < showCount; i++)
		{
			LobbyUI_DRoomItem item = ItemCache.OccupyItem();
			if (item != null)
			{
				item.InitRoomItem(roomList[i]);
			}
		}
		mCellIndex = nCurPage;
		// Rounds up: 13 rooms at 6 per page gives 13/6 = 2, plus 1 for the remainder, so 3 pages;
		// 12 rooms gives exactly 2. m_nMaxShowCount must be above zero, since it is the divisor.
		int nTotalPage = (0 == nTotalCount % m_nMaxShowCount) ? nTotalCount / m_nMaxShowCount : nTotalCount / m_nMaxShowCount + 1;
		if (mParentGrid != null)
		{
			mParentGrid.SyncCell(nCurPage, nTotalPage);
		}
		yield return null;
	}
}
