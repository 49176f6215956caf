/*
 * One page (cell) of the wedding-ring grid. When the grid selects or refreshes the cell, it marks
 * the list as loading and asks PersonalBoard_WeddingRingControl for its page through
 * RequestSearch. The control calls back InitRingList, which fills up to m_nRingCount items from a
 * DragpanelItemCache, stores the page index and reports the page total to the grid through
 * SyncCell. OnCellHide resets the index, returns all items to the cache and drops the control's
 * reference to this cell.
 */
using System.Collections.Generic;
using LoveDance.Client.Data.Couple;
using UnityEngine;

public class PersonalBoard_WeddingRingUnit:UIOverlappedCell
{
    // 一页（cell）初始化时的个数
    // 默认为：6
    [SerializeField]
    private int m_nRingCount = 6;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid = null;

    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;

    [SerializeField]
    private GameObject m_GoRingPrefab = null;

    /// <summary>
    /// Number of items filled on the current page.
    /// </summary>
    private int m_nShowCount = 0;

    private PersonalBoard_WeddingRingControl m_RingControl;

    private PersonalBoard_WeddingRingList m_RingList;

    #region PROPERTY

    public int RingPage
    {
        get
        {
            // Sent to the control as the 0-based page number.
            return mCellIndex;
        }

    }

    public int RingCount
    {
        get
        {
            return m_nRingCount;
        }
    }
    #endregion

    // Ring cache
    private DragpanelItemCache<PersonalBoard_WeddingRingItem> m_ItemCache;

    #region SUPER_METHOD
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // Starts at 0 whatever index is passed; OnCellShow and InitRingList set the real value.
        mCellIndex = 0;// 置初值0

        // 在父节点中搜索控件，找到后保存下来
        m_RingControl = NGUITools.FindInParents<PersonalBoard_WeddingRingControl>(gameObject);
        m_RingList = NGUITools.FindInParents<PersonalBoard_WeddingRingList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // 验证
        if (mCellIndex == nCellIndex)
        {
            if(m_RingList != null)
            {
                m_RingList.Loading = true;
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
        m_nShowCount = 0;

        if (mCellIndex == nCellIndex)
        {
            if (m_RingList != null)
            {
                m_RingList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        } 
    }

    public override void OnCellShow(int nCellIndex)// logic entry
    {
        mCellIndex = nCellIndex;

        if(m_RingList != null)
        {
            m_RingList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nShowCount = 0;

        if(m_RingControl != null)
        {
            m_RingControl.DestorySearch(this);
        }

        HideAllItem();
    }
    #endregion

    public void InitRingList(int curPage, int totalCount, List<WeddingRingInfo> ringList)
    {
        if(m_RingList != null)
        {
            m_RingList.Loading = false;
        }

        if (m_ItemCache == null)
        {
            // Cache built on the first fill from the prefab, grid and offset.
            m_ItemCache = new DragpanelItemCache<PersonalBoard_WeddingRingItem>(m_GoRingPrefab, m_SimpleGrid, m_VectShifting);
        }

        // 清空展示体
        HideAllItem();
            
        // Smaller of page size and ring count: 6 per page with 1 ring left fills 1 item.
        m_nShowCount = (m_nRingCount > ringList.Count) ? ringList.Count : m_nRingCount;

        for (int i = 0; i < m_nShowCount; i++)
        {
            PersonalBoard_WeddingRingItem tempRingUnit = m_ItemCache.OccupyItem();

            // A null from OccupyItem skips that ring.
            if (tempRingUnit != null)
            {
                tempRingUnit.SetRingItemInfo(ringList[i]);
            }
        }

        mCellIndex = curPage;
        // Rounds up: 13 rings at 6 per page give 3 pages, 0 rings give 0.
        int tempPageTotle = (((totalCount % m_nRingCount) == 0) ? (totalCount / m_nRingCount) : ((totalCount / m_nRingCount) + 1));
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(mCellIndex, tempPageTotle);
        }
    }

    void Awake()
    {
        // Keeps the divisor at least 1 for the page maths here and in the control.
        if (m_nRingCount < 1)
        {
            m_nRingCount = 1;
        }
    }

    void OnDestory()
    {
        if(m_RingControl != null)
        {
            m_RingControl.DestorySearch(this);
        }
    }

    void RequestInit()
    {
        if(m_RingControl != null)
        {
            m_RingControl.RequestSearch(this);
        }
    }

    void HideAllItem()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}
