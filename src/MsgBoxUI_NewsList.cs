/*
 * Loads and shows one page of news in an overlapped grid, fetching missing news texts from the
 * server first. A grid cell picks itself through ChangeCurUnit, which sets the page and calls
 * RefreshNewsList. That call either builds the items in the cell at once or sends a request; the
 * server's reply calls RefreshNewsList again, which then finds the data and builds them.
 * MsgBoxUI_News supplies the page size and page count.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.MsgBox;

public class MsgBoxUI_NewsList : NetMonoBehaviour
{
    [SerializeField]
    UIOverlappedGrid m_Grid;

    [SerializeField]
	UISprite m_LoadingAni;

    [SerializeField]
    BoxCollider m_LoadingBlock;

    [SerializeField]
    MsgBoxUI_News m_Control;

    [SerializeField]
    GameObject m_scrollBarGroup;

    bool m_hasInit;

	int m_nCurPage;
	public int CurPage { get { return m_nCurPage; } }

    MsgBoxUI_NewsUnit m_curNewsUnit;

	public bool Loading
	{
		set
		{
            if (m_LoadingAni != null)
			    m_LoadingAni.gameObject.SetActive( value );
            if (m_LoadingBlock != null)
                m_LoadingBlock.gameObject.SetActive(value);
		}
	}

	void Awake()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_InfoCenterGetIDRes, OnInfoCenterGetIDRes);
	}

	void Start()
	{
		Loading = false;
	}

	/// <summary>
	/// The texts asked for have come (MainLogic keeps them): the shown page is built.
	/// </summary>
	void OnInfoCenterGetIDRes(GameMsgBase msg)
	{
		// Replies are ignored while the list is hidden or before any cell has been chosen, since
		// there is no unit to fill.
		if (gameObject.activeInHierarchy && m_curNewsUnit != null)
		{
			RefreshNewsList();
		}
	}

	public void InitNewsList( int nPage )
	{
		m_nCurPage = nPage;
        ReinitList();
	}

	public void ChangeCurUnit( MsgBoxUI_NewsUnit petHatchUnit )
	{
		m_curNewsUnit = petHatchUnit;
		m_nCurPage = m_curNewsUnit.CurPage;
		RefreshNewsList();
	}

	public void RefreshNewsList()
	{
        // Page n covers IDs from n * ItemCount on: page 2 at 5 per page asks for 5 IDs starting at
        // index 10. A null result hides the scroll bar group and builds nothing.
        List<uint> newsIDList = MsgBoxData.GetNewsListRange(m_nCurPage * m_Control.ItemCount, m_Control.ItemCount);
        if (newsIDList == null)
        {
            m_scrollBarGroup.SetActive(false);
            return;
        }

        m_scrollBarGroup.SetActive(true);
        List<uint> requestList = MsgBoxData.CheckHasNewsData(newsIDList);
        // An empty request list means every ID on the page already has data.
        if (requestList.Count == 0)
        {
            CreateNewsList(newsIDList);
        }
        else
        {
            GameMsg_C2S_InfoCenterGetIDRes newsMsg = new GameMsg_C2S_InfoCenterGetIDRes();
            newsMsg.m_listIDs = requestList;
            NetworkMgr.SendMsg(newsMsg);
            MsgWaitControl.StartWaiting(GameMsgType.Msg_S2C_InfoCenterGetIDRes);
        }
	}

	private void CreateNewsList(List<uint> newsIDList)
	{
        // Init cell.
		m_curNewsUnit.CreateNewsItems( newsIDList, m_nCurPage, m_Control.MaxCount );
	}

    public void ReinitList()
    {
        // The first call sets up the grid and later calls only re-initialise it, tracked by
        // m_hasInit.
        if (m_hasInit == false)
        {
            m_Grid.InitGrid(2);
            m_hasInit = true;
        }
        else
        {
            m_Grid.ReInitGrid();
        }
    }

    public void RefreshCurrent()
    {
        m_Grid.RefreshCell();
    }
}
