/*
 * Pages through the static list of all wedding rings for the board's ring grid. A ring cell calls
 * RequestSearch with its page and per-page count. RequestRingInfo slices that page from
 * WeddingRingMgr. InitList hands the slice back to the cell once OnShowRingList has set up the
 * list, then updates the 1-based current page, the page total and the arrows. Arrow clicks slide
 * the cell sideways and move the grid one page when the tween ends.
 */
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Couple;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using UnityEngine;

public class PersonalBoard_WeddingRingControl:MonoBehaviour
{
    [SerializeField]
    private PersonalBoard_WeddingRingList m_RingList = null;

    [SerializeField]
    private PlayMakerFSM m_FsmRingControl = null;

    [SerializeField]
    private UIImageButton m_BtnLeftArrow = null;

    [SerializeField]
    private UIImageButton m_BtnRightArrow = null;

    [SerializeField]
    private UIOverlappedGrid m_OverlappedGrid = null;

    // 每一大页可以显示的最大图片个数
    private int m_nPageCount = 2;

    /// <summary>
    /// Set by OnShowRingList; InitList waits on it, so requests made before the list is shown are
    /// held rather than dropped.
    /// </summary>
    private bool m_bListInit = false;

    /// <summary>
    /// Cell that last asked for data; RequestSearch sets it, DestorySearch clears it.
    /// </summary>
    private PersonalBoard_WeddingRingUnit m_RingUnit;

    /// <summary>
    /// 1-based, unlike the 0-based page the cell reports.
    /// </summary>
    private int m_nCurPage = 0;

    private int m_nTotlePage = 0;

    private TweenPosition m_TweenPos = null;

    /// <summary>
    /// 显示婚戒列表
    /// </summary>
    public void OnShowRingList()
    {
        m_nPageCount = 2;
        m_RingList.ReinitList(m_nPageCount);
        m_bListInit = true;
    }

    /// <summary>
    /// 清掉婚戒列表
    /// </summary>
    public void OnHideRingList()
    {
        StopAllCoroutines();

        if(m_RingUnit != null)
        {
            m_RingUnit.OnCellHide();
        }

    }

    public void DestorySearch(PersonalBoard_WeddingRingUnit ringUnit)
    {
        m_RingUnit = null;
    }

    public void RequestSearch(PersonalBoard_WeddingRingUnit ringUnit)
    {
        m_RingUnit = ringUnit;

        RequestRingInfo(ringUnit.RingPage, ringUnit.RingCount);
    }

    private void RequestRingInfo(int page,int count)
    {
        // 获得所有的婚戒
        List<WeddingRingInfo> allRingInfoList = LoveDance.Client.Data.StaticData.WeddingRingMgr.GetAllWeddingRing();
        List<WeddingRingInfo> searchResult = new List<WeddingRingInfo>();

        // Takes indices page*count up to page*count+count-1 and stops at the first out of range.
        // Example: 13 rings, count 6, page 2 gives indices 12 to 17, so only index 12.
        for (int i = page * count; i < page * count + count; i++)
        {
            if ((i >= 0) && (i < allRingInfoList.Count))
            {
                searchResult.Add(allRingInfoList[i]);
            }
            else
            {
                break;
            }
        }

        // A newer request replaces any InitList still waiting.
        StopAllCoroutines();
        StartCoroutine(InitList(page, allRingInfoList.Count, searchResult));

    }

    IEnumerator InitList(int page, int totle, List<WeddingRingInfo> ringInfoList)
    {
        while (!m_bListInit)
        {
            yield return null;
        }

        m_RingUnit.InitRingList(page, totle, ringInfoList);

        // 加载完成后
        // 更改页数
        m_nCurPage = page + 1;
        int tempTotalCount = totle;
        int tempPageCount = m_RingUnit.RingCount;
        // Rounds up: 13 rings at 6 per page is 2 remainder 1, so 3 pages; 12 rings give 2.
        // RingCount is at least 1 after the cell's Awake.
        m_nTotlePage = ((tempTotalCount % tempPageCount) == 0) ? (tempTotalCount / tempPageCount) : ((tempTotalCount / tempPageCount) + 1);

        ArrangeArrowBtn();
    }

        /// <summary>
    /// 整理箭头的状态
    /// </summary>
    void ArrangeArrowBtn()
    {
        if (m_BtnLeftArrow != null)
        {
            // Left arrow hidden on the first page, right arrow once the current page reaches the
            // total; with no rings the total is 0, so the right arrow is hidden too.
            if (m_nCurPage <= 1)
            {
                m_BtnLeftArrow.gameObject.SetActive(false);
            }
            else
            {
                m_BtnLeftArrow.gameObject.SetActive(true);
            }
        }

        if (m_BtnRightArrow != null)
        {
            if (m_nCurPage >= m_nTotlePage)
            {
                m_BtnRightArrow.gameObject.SetActive(false);
            }
            else
            {
                m_BtnRightArrow.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 点击后退一页按钮
    /// </summary>
    private void OnClickLeftBtn()
    {
        if (m_nCurPage != 1 && m_RingUnit != null)
        {
            // Slides the cell to x 100 over 0.2 seconds and turns the page only when the tween
            // finishes; nothing happens on page 1.
            m_TweenPos = TweenPosition.Begin(m_RingUnit.gameObject, 0.2f, new Vector3(100, 0, 0));
            m_TweenPos.onFinished = ShowPreviousPage;
        }
    }

    /// <summary>
    /// 点击前进一页按钮
    /// </summary>
    private void OnClickRightBtn()
    {
        if (m_nCurPage != m_nTotlePage && m_RingUnit != null)
        {
            m_TweenPos = TweenPosition.Begin(m_RingUnit.gameObject, 0.2f, new Vector3(-100, 0, 0));
            m_TweenPos.onFinished = ShowNextPage;
        }
    }

    private void ShowPreviousPage(UITweener tween)
    {
        m_OverlappedGrid.DragPrevious();
        m_OverlappedGrid.Press(false);
    }

    private void ShowNextPage(UITweener tween)
    {
        m_OverlappedGrid.DragNext();
        m_OverlappedGrid.Press(false);
    }

    void OnClickRingBlocking()
    {
        // Forwards a click on the blocking area to the ring FSM.
        m_FsmRingControl.SendEvent("OnClick");
    }
}
