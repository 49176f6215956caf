/*
 * Acts as a page cell of the overlapped grid and fetches its preview items through the parent
 * preview control. Selecting or refreshing the cell turns on the list's loading block and asks the
 * control for data. The control later calls InitPreviews with the server page. That fills pooled
 * preview items, stores the page as the cell index and syncs the parent grid's current and total
 * pages. Hiding resets the cell and unregisters it from the control.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network;

public class MagicArray_PreviewUnit : UIOverlappedCell
{
    [SerializeField]
    UISimpleGrid m_SimpleGrid;
    [SerializeField]
    GameObject m_GoPreviewPrefab;
    /// <summary>
    /// Items per page, also sent as the request count. Awake raises values below 1 to 1, so the
    /// page arithmetic never divides by zero.
    /// </summary>
    [SerializeField]
    int m_nPreviewCount = 9;
    [SerializeField]
    Vector3 m_VectShifting = Vector3.zero;
	
    int m_nShowCount;
    MagicArray_PreviewControl m_PreviewControl;
    MagicArray_PreviewList m_PreviewList;
    DragpanelItemCache<MagicArray_PreviewItem> m_ItemCache;

    public int PreviewPage
    {
        get
        {
            return mCellIndex;
        }
    }

    public int PreviewCount
    {
        get
        {
            return m_nPreviewCount;
        }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // Starts at page 0 whatever nCellIndex is passed. The real page arrives through OnCellShow
        // or InitPreviews.
        mCellIndex = 0;
        m_PreviewControl = NGUITools.FindInParents<MagicArray_PreviewControl>(gameObject);
        m_PreviewList = NGUITools.FindInParents<MagicArray_PreviewList>(gameObject);

    }

    /// <summary>
    /// Only a matching index triggers a request; a mismatch is logged and nothing is requested.
    /// </summary>
    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (m_PreviewList != null)
            {
                m_PreviewList.Loading = true;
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
        // The show count is reset even when the index does not match.
        m_nShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (m_PreviewList != null)
            {
                m_PreviewList.Loading = true;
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
        if (m_PreviewList != null)
        {
            m_PreviewList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nShowCount = 0;
        if (m_PreviewControl != null)
        {
            m_PreviewControl.DestorySearch(this);
        }
        HideAllPreview();
    }

    /// <summary>
    /// Builds the item cache on first use and returns all items to it. It then occupies one item
    /// per entry, up to m_nPreviewCount. For example, 12 entries at 9 per page show 9, and 4
    /// entries show 4.
    /// </summary>
    public void InitPreviews(int curPage, int totalCount, List<RewardItemElem> previewList)
    {
        if (m_PreviewList != null)
        {
            m_PreviewList.Loading = false;
        }

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<MagicArray_PreviewItem>(m_GoPreviewPrefab, m_SimpleGrid, m_VectShifting);
        }
        HideAllPreview();

        m_nShowCount = m_nPreviewCount > previewList.Count ? previewList.Count : m_nPreviewCount;
        for (int i = 0; i < m_nShowCount; i++)
        {
            MagicArray_PreviewItem tempItem = m_ItemCache.OccupyItem();
            if (tempItem != null)
            {
                tempItem.InitPreview(previewList[i], transform, m_PreviewControl);
            }
        }

        mCellIndex = curPage;
        // Rounds the total page count up. For example, 20 items at 9 per page gives 2 remainder 2,
        // so 3 pages. Zero items gives 0 pages here, unlike the label's minimum of 1.
        int nTotalPage = totalCount % m_nPreviewCount == 0 ? totalCount / m_nPreviewCount : totalCount / m_nPreviewCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, nTotalPage);
        }
    }

    void Awake()
    {
        if (m_nPreviewCount < 1)
        {
            m_nPreviewCount = 1;
        }
    }

    void OnDestory()
    {
        if (m_PreviewControl != null)
        {
            m_PreviewControl.DestorySearch(this);
        }
    }

    void RequestInit()
    {
        if (m_PreviewControl != null)
        {
            m_PreviewControl.RequestSearch(this);
        }
    }

    void HideAllPreview()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}
