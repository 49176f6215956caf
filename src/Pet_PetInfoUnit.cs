/*
 * Acts as one cell of an overlapped grid whose cell index is the page it shows. A select or
 * refresh on the shown index asks the list control to search. The control later drives
 * InitInfoList, which fills the items, records the page and tells the grid the page count. Hiding
 * resets the index, cancels the search through DestorySearch and clears the items.
 */
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Network.Pet;
using UnityEngine;

/// <summary>
/// One page of the pet list; the cell index is the page asked of the server (from 0). Its cells
/// show the pets of the page, then the empty grids, and are cleared past those.
/// </summary>
public class Pet_PetInfoUnit : UIOverlappedCell
{
	[SerializeField]
	private Pet_PetInfoItem[] m_Items = new Pet_PetInfoItem[0];

	private Pet_PetInfoListControl m_InfoControl;
	private Pet_PetInfoList m_InfoList;

	public int InfoPage
	{
		get { return mCellIndex; }
	}

	public int InfoCount
	{
		get { return m_Items.Length; }
	}

	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		mCellIndex = 0;
		m_InfoControl = NGUITools.FindInParents<Pet_PetInfoListControl>(gameObject);
		m_InfoList = NGUITools.FindInParents<Pet_PetInfoList>(gameObject);
	}

	public override void OnCellSelect(int nCellIndex)
	{
		RequestInit(nCellIndex);
	}

	public override void OnCellRefresh(int nCellIndex)
	{
		RequestInit(nCellIndex);
	}

	public override void OnCellShow(int nCellIndex)
	{
		mCellIndex = nCellIndex;
		if (m_InfoList != null)
		{
			m_InfoList.Loading = false;
		}
	}

	public override void OnCellHide()
	{
		mCellIndex = 0;
		if (m_InfoControl != null)
		{
			m_InfoControl.DestorySearch(this);
		}
		ClearAll();
	}

	public IEnumerator InitInfoList(int curPage, int totalCount, int emptyCount, List<PetBaseInfo> infoList, PetListType listType)
	{
		if (m_InfoList != null)
		{
			m_InfoList.Loading = false;
		}
		ClearAll();
		int count = System.Math.Min(infoList.Count, m_Items.Length);
		for (int i = 0; i < count; i++)
		{
			m_Items[i].gameObject.SetActive(true);
			IEnumerator itor = m_Items[i].InitPetInfoItem(infoList[i], m_InfoControl, listType);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
		// After the pets, up to emptyCount more items are shown blank; the rest stay hidden from
		// ClearAll.
		for (int i = count; i < m_Items.Length && i < count + emptyCount; i++)
		{
			m_Items[i].gameObject.SetActive(true);
		}
		mCellIndex = curPage;
		// Pages round up: 10 items per cell and 23 in total give (23 + 9) / 10 = 3 pages, and a
		// cell with no items gives 0.
		int pageCount = m_Items.Length > 0 ? (totalCount + m_Items.Length - 1) / m_Items.Length : 0;
		if (mParentGrid != null)
		{
			mParentGrid.SyncCell(curPage, pageCount);
		}
	}

	public void RefreshInfoList_PetName(uint petID, string newName)
	{
		foreach (Pet_PetInfoItem item in m_Items)
		{
			if (item.InfoItemPetID == petID)
			{
				item.RefreshPetName(newName);
			}
		}
	}

	private void RequestInit(int nCellIndex)
	{
		// Only the cell currently showing that index sends a request, so a select or refresh for
		// any other index is ignored.
		if (mCellIndex == nCellIndex && m_InfoControl != null)
		{
			if (m_InfoList != null)
			{
				m_InfoList.Loading = true;
			}
			m_InfoControl.RequestSearch(this);
		}
	}

	private void ClearAll()
	{
		foreach (Pet_PetInfoItem item in m_Items)
		{
			item.ClearPetInfoItem();
			item.gameObject.SetActive(false);
		}
	}
}
