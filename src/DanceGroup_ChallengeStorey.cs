/*
 * Controls the storey selection list for the dance-group challenge. InitStorey sets up the list
 * grid, and each page cell then calls RequestSearch, which records that cell and asks the server
 * for its page. The first request after InitStorey uses the page of the current storey instead of
 * the cell's own page. Replies are handed to the recorded cell through InitList, and clicking an
 * item calls RequestStoreyInfo to fetch details for that storey.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LoveDance.Client.Loader;
using LoveDance.Client.Logic.DanceGroupChallenge;
using LoveDance.Client.Network.DanceGroupChallenge;
using LoveDance.Client.Network;

public class DanceGroup_ChallengeStorey : NetMonoBehaviour
{
    // UI 元素
    [SerializeField]
    private DanceGroup_ChallengeStoreyList m_StoreyList;

    // 数据
    public int m_nChoosedIndex = 0;   // 正在选择的谱子

    // 首页第一次显示区分
    private bool m_bIsInit = false;
    /// <summary>
    /// Last storey whose details were requested, so the same storey is not requested twice in a
    /// row; ClearStorey resets it to 0.
    /// </summary>
    public int m_nTempIndex = 0;
    /// <summary>
    /// Set only by InitStorey; InitList waits for it so that items are not filled before the grid
    /// exists.
    /// </summary>
    private bool m_bListInit = false;
    /// <summary>
    /// The page cell waiting for a list reply; null means replies are ignored.
    /// </summary>
    private DanceGroup_ChallengeStoreyUnit m_StoreyUnit;
    private int m_nPageCount = 2;

    // 初始化 谱子
    public void InitStorey()
    {
        // Preselects the current storey, so the item with this index checks itself and requests
        // its details when it is drawn.
        m_nChoosedIndex = DanceGroupChallengeData.m_nCurStoreyIndex;
        m_bIsInit = true;
        m_nPageCount = 2;
        m_StoreyList.ReinitList(m_nPageCount);
        m_bListInit = true;
    }

    // 清除选择
    public void ClearStorey()
    {
        // Resetting the last requested index lets the next click on any storey send a request
        // again.
        m_nTempIndex = 0;
        if (m_StoreyUnit != null)
        {
            m_StoreyUnit.OnCellHide();
        }
    }

    /// <summary>
    /// Clears the recorded cell whichever cell is passed in.
    /// </summary>
    public void DestorySearch(DanceGroup_ChallengeStoreyUnit boardUnit)
    {
        m_StoreyUnit = null;
    }

    public void RequestSearch(DanceGroup_ChallengeStoreyUnit storeyUnit)
    {
        m_StoreyUnit = storeyUnit;
        RequestServerStorey(storeyUnit.StoreyPage, storeyUnit.StoreyCount);
    }

    /// <summary>
    /// Sends a request and starts waiting on its reply only when the index differs from the last
    /// one requested.
    /// </summary>
    public void RequestStoreyInfo(int storeyIndex)
    {
        if (m_nTempIndex != storeyIndex)
        {
            m_nTempIndex = storeyIndex;
            m_nChoosedIndex = storeyIndex;
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestChallengeStoreyInfo() { m_nRequestIndex = storeyIndex });
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RequestChallengeStoreyInfoRes);
        }
    }

    // MonBehaviour
    void Start()
    {
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_RequestChallengeStoreyListRes, OnSearchResponse);
    }

    // 网络响应
    private void OnSearchResponse(GameMsgBase msg)
    {
        // A reply that arrives after the cell was hidden is dropped.
        if (m_StoreyUnit != null)
        {
            GameMsg_S2C_RequestChallengeStoreyListRes tempResponse = (GameMsg_S2C_RequestChallengeStoreyListRes)msg;
            StartCoroutine(InitList(tempResponse.m_nCurPage, tempResponse.m_nTotalCount, tempResponse.m_ListStoreyInfo));
        }
    }

    void RequestServerStorey(int page, int count)
    {
        int tempPage = page;

        // Only the first request after InitStorey is redirected to the page holding the current
        // storey, computed from the page size.
        if (m_bIsInit == true)
        {
            m_bIsInit = false;
            tempPage = DanceGroupChallengeData.GetCurStoreyPage(count);
        }

        NetworkMgr.SendMsg(new GameMsg_C2S_RequestChallengeStoreyList() { m_nRequestPage = tempPage, m_nRequestCount = count });
    }

    /// <summary>
    /// Waits for the grid to be set up, then drives the cell's item filling one frame per step.
    /// </summary>
    IEnumerator InitList(int page, int totle, List<ChallengeStoreyBaseInfo> storeyList)
    {
        while (m_bListInit == false)
        {
            yield return null;
        }
        IEnumerator itor = m_StoreyUnit.InitStoreys(page, totle, storeyList);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }
}
