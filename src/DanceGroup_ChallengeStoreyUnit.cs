/*
 * Represents one page of the overlapped storey grid, holding up to m_nStoreyCount items. When the
 * page is selected or refreshed, it shows the loading state and asks the controller found in its
 * parents to request its page. The controller then calls InitStoreys, which hides the loading
 * state and fills items from a cache one at a time, waiting for each atlas to load. It then
 * records the page and tells the grid how many pages exist. Hiding the page drops the controller's
 * reference to it and returns its items to the cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using LoveDance.Client.Network.DanceGroupChallenge;

public class DanceGroup_ChallengeStoreyUnit : UIOverlappedCell
{

    // UI 元素
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_GoStoreyPrefab;

    // 数据
    [SerializeField]
    private int m_nStoreyCount = 6;
    /// <summary>
    /// Number of items currently shown, which is at most m_nStoreyCount.
    /// </summary>
    private int m_nShowCount = 0;
    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;
    private DanceGroup_ChallengeStorey m_StoreyControl;
    private DanceGroup_ChallengeStoreyList m_StoreyList;
    /// <summary>
    /// Created on the first InitStoreys call from the prefab and grid.
    /// </summary>
    private DragpanelItemCache<DanceGroup_ChallengeStoreyItem> m_ItemCache;

    /// <summary>
    /// This is the page number sent to the server when the page's list is requested.
    /// </summary>
    public int StoreyPage
    {
        get { return mCellIndex; }
    }
    public int StoreyCount
    {
        get { return m_nStoreyCount; }
    }

    // Overwirte UIOverlappedCell
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        // The controller and list are looked up once here, in the parent objects, and reused by
        // every later callback.
        mParentGrid = parent;
        mCellIndex = 0;
        m_StoreyControl = NGUITools.FindInParents<DanceGroup_ChallengeStorey>(this.gameObject);
        m_StoreyList = NGUITools.FindInParents<DanceGroup_ChallengeStoreyList>(this.gameObject);
    }

    /// <summary>
    /// The request is made only when the grid's index matches this cell; a mismatch is logged and
    /// nothing is requested.
    /// </summary>
    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (m_StoreyList != null)
            {
                m_StoreyList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        // Unlike select, a refresh also zeroes the shown count before requesting again.
        m_nShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (m_StoreyList != null)
            {
                m_StoreyList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        if (m_StoreyList != null)
        {
            m_StoreyList.Loading = false;
        }
    }

    /// <summary>
    /// Tells the controller to forget this cell, so a late reply is not applied to a hidden page.
    /// </summary>
    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nShowCount = 0;

        if (m_StoreyControl != null)
        {
            m_StoreyControl.DestorySearch(this);
        }
        HideAllStorey();
    }

    // Action
    public IEnumerator InitStoreys(int curPage,int totalCount, List<ChallengeStoreyBaseInfo> storeyList)
    {
        // storeyList must not be null. Items beyond the page size are ignored, and fewer entries
        // simply show fewer items.
        if (m_StoreyList != null)
        {
            m_StoreyList.Loading = false;
        }

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<DanceGroup_ChallengeStoreyItem>(m_GoStoreyPrefab, m_SimpleGrid, m_VectShifting);
        }

        // Returns the old items to the cache before filling the page. The shown count is the
        // smaller of the page size and the list length, for example 4 when the page holds 6 but
        // only 4 arrive.
        HideAllStorey();

        // 初始化显示网格数量
        m_nShowCount = m_nStoreyCount > storeyList.Count ? storeyList.Count : m_nStoreyCount;

        // 初始化网格信息
        for (int i = 0; i < m_nShowCount; i++)
        {
            // Each item finishes loading its atlas before the next item is filled.
            DanceGroup_ChallengeStoreyItem tempStoreyItem = m_ItemCache.OccupyItem();

            if (tempStoreyItem != null)
            {
                IEnumerator itor = tempStoreyItem.UpdateStorey(storeyList[i], transform, m_StoreyControl);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        // Stores the server's page number minus one. The total page count below rounds up: 13
        // storeys at 6 per page gives 3 pages, 12 gives 2, and 0 gives 0.
        mCellIndex = curPage - 1;

        // 总页数
        int tempTotalPage = totalCount % m_nStoreyCount == 0 ? totalCount / m_nStoreyCount : totalCount / m_nStoreyCount + 1;

        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, tempTotalPage);
        }
    }

    // Wnd相关
    void Awake()
    {
        // Keeps the page size at least 1, so the page count math in InitStoreys never divides by
        // zero.
        if (m_nStoreyCount < 1)
        {
            m_nStoreyCount = 1;
        }
    }

    void OnDestory()
    {
        if (m_StoreyControl != null)
        {
            m_StoreyControl.DestorySearch(this);
        }
    }

    // 请求搜索
    private void RequestInit()
    {
        if (m_StoreyControl != null)
        {
            m_StoreyControl.RequestSearch(this);
        }
    }

    // 隐藏全部
    private void HideAllStorey()
    {
        // The cache is missing until the first InitStoreys call, so a hide before that has nothing
        // to reset.
        if( m_ItemCache != null )
        {
            m_ItemCache.ResetCache();
        }
    }
}
