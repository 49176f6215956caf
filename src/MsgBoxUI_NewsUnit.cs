/*
 * One page cell of the overlapped news grid, holding a reusable pool of news item objects. The
 * grid reports the cell's page through OnCellShow. On select or refresh, the cell hands itself to
 * MsgBoxUI_NewsList, which later calls CreateNewsItems to fill the pool from MsgBoxData and sync
 * the grid's page position. Items are taken from the pool in order and the unused tail is hidden,
 * so new objects are cloned only when a page needs more than the pool holds.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network;

public class MsgBoxUI_NewsUnit : UIOverlappedCell
{
    [SerializeField]
    MsgBoxUI_NewsItem m_preItem;

    [SerializeField]
    UISimpleGrid m_selfGrid;

    MsgBoxUI_NewsList m_ItemList;

    int m_nUsePos;

    List<MsgBoxUI_NewsItem> m_ListItem = new List<MsgBoxUI_NewsItem>();
    Dictionary<uint, MsgBoxUI_NewsItem> m_DicID2Item = new Dictionary<uint, MsgBoxUI_NewsItem>();

    /// <summary>
    /// The page is the cell index: it is set in OnCellShow and reset to 0 on create and hide.
    /// </summary>
    public int CurPage { get { return mCellIndex; } }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;
        m_ItemList = NGUITools.FindInParents<MsgBoxUI_NewsList>(gameObject);
    }

    public override void OnCellSelect( int nCellIndex )
	{ 
		// Only a cell whose stored index matches the grid's index loads; a mismatch is logged and
		// nothing loads.
		if ( mCellIndex == nCellIndex )
		{
			m_ItemList.ChangeCurUnit( this );
		}
		else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh( int nCellIndex )
	{
		if ( mCellIndex == nCellIndex )
		{
			m_ItemList.ChangeCurUnit( this );
		}
		else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow( int nCellIndex )
    {
        mCellIndex = nCellIndex;
    }

	public override void OnCellHide()
	{
		mCellIndex = 0;
		HideAllItem();
	}

    void OnDestory()
    {
        // Clear children.
        m_selfGrid.DestoryItems();
    }

    void OnDisable()
    {
        // Disabling the object resets the index and hides every pooled item, the same as a grid
        // hide.
        OnCellHide();
    }

    public void CreateNewsItems(List<uint> newsIDList, int nPage, int nMaxPage)
    {
        // Resets the pool cursor so this page reuses items from the start.
        m_nUsePos = 0;
        m_DicID2Item.Clear();

        for (int i = 0; i < newsIDList.Count; i++)
        {
            MsgNewsInfo newsInfo = MsgBoxData.GetNewsInfo(newsIDList[i]);
            bool hasRead = MsgBoxData.isNewNews(newsIDList[i]);

            MsgBoxUI_NewsItem newsItem = GetEmptyItemNode();
            if (newsItem != null)
            {
                newsItem.InitNewsItem(newsInfo, hasRead);
            }
            else
            {
                Debug.LogError("MsgBoxUI_NewsUnit CreateSnsItems, MsgNewsInfo can not be null. ID = " + newsIDList[i]);
            }
        }

        // Hides pooled items beyond the ones just used: with 5 pooled and 3 news, items 3 and 4
        // are hidden. This also resets the cursor to 0.
        FreeEmptyItemNode(newsIDList.Count);
		mParentGrid.SyncCell ( nPage , nMaxPage );
    }

    MsgBoxUI_NewsItem GetEmptyItemNode()
    {
        MsgBoxUI_NewsItem returnObj = null;
        // When the cursor is past the end of the pool, a new item is cloned from the prefab and
        // added to both the pool and the layout grid; otherwise the item at the cursor is reused.
        // The cursor advances even when no item is returned.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject addObj = (GameObject)Instantiate(m_preItem.gameObject);
            if (addObj != null)
            {
                addObj.transform.localScale = Vector3.one;
                returnObj = addObj.GetComponent<MsgBoxUI_NewsItem>();
                m_ListItem.Add(returnObj);
                m_selfGrid.AddItemToGrid(addObj);
            }
        }
        else
        {
            returnObj = m_ListItem[m_nUsePos];
        }

        if (returnObj != null)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("MsgBoxUI_NewsUnit GetEmptyItemNode, returnObj can not be null.");
        }

        m_nUsePos++;
        return returnObj;
    }

    public void FreeEmptyItemNode(int nPos)
    {
        m_nUsePos = 0;
        if (nPos >= m_ListItem.Count)
        {
            return;
        }

        for (int i = nPos; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    public void HideAllItem()
    {
        for (int i = 0; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
}
