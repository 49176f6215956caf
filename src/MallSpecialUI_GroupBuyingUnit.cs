/*
 * One page cell in the overlapped grid; its cell index is the zero-based page it asks for.
 * Selecting or refreshing the cell shows the loading overlay and asks the panel found in its
 * parents for that page. The panel later calls InitGroupBuyings with the items. That call fills
 * pooled entry views, stores the page index and syncs the grid with the page count.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network.Mall;

public class MallSpecialUI_GroupBuyingUnit : UIOverlappedCell
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    /// <summary>
    /// Items per page, which is also sent as the page size. Awake raises values below 1 to 1, which
    /// keeps the page-count divisions from dividing by zero.
    /// </summary>
    [SerializeField]
    private int m_GroupBuyingItemCount = 4;

    [SerializeField]
    private GameObject m_GroupBuyingItemPrefab;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;
    
    private int m_ShowCount = 0;
    
    private MallSpecialUI_GroupBuying m_Control = null;
    private MallSpecialUI_GroupBuyingList m_GroupBuyingList = null;
 
    private DragpanelItemCache<MallSpecialUI_GroupBuyingItem> m_ItemCache = null;

    public int GroupBuyingPage
    {
        get { return mCellIndex; }
    }

    public int GroupBuyingItemCount
    {
        get { return m_GroupBuyingItemCount; }
    }

    /// <summary>
    /// Ignores nCellIndex; the real page index is set later by OnCellShow or InitGroupBuyings.
    /// </summary>
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;
        m_Control = NGUITools.FindInParents<MallSpecialUI_GroupBuying>(this.gameObject);
        m_GroupBuyingList = NGUITools.FindInParents<MallSpecialUI_GroupBuyingList>(this.gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (null != m_GroupBuyingList)
            {
                m_GroupBuyingList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }        
    }

    /// <summary>
    /// Only the cell's own index is accepted; a mismatch is logged and nothing is requested.
    /// </summary>
    public override void OnCellRefresh(int nCellIndex)
    {
        m_ShowCount = 0;

        if (mCellIndex == nCellIndex)
        {
            if (null != m_GroupBuyingList)
            {
                m_GroupBuyingList.Loading = true;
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

        if (null != m_GroupBuyingList)
        {
            m_GroupBuyingList.Loading = false;
        }
    }

    /// <summary>
    /// Also runs from OnDisable. It unregisters this cell from the panel and returns every entry to
    /// the cache.
    /// </summary>
    public override void OnCellHide()
    {
        mCellIndex = 0;        
        m_ShowCount = 0;

        if (null != m_Control)
        {
            m_Control.DestorySearch(this);
        }

        HideAllGBItem();
    }

    /// <summary>
    /// The cache is created on first use. At most m_GroupBuyingItemCount entries are shown, so 6
    /// items at 4 per page show 4. The page count rounds up, so 10 items at 4 per page give 3
    /// pages.
    /// </summary>
    public void InitGroupBuyings(int nCurPage, int nTotalCount, List<GroupBuyingItem> gbList)
    {
        if (null == m_ItemCache)
        {
            m_ItemCache = new DragpanelItemCache<MallSpecialUI_GroupBuyingItem>(m_GroupBuyingItemPrefab, m_SimpleGrid, m_Shifting);
        }

        HideAllGBItem();
        
        m_ShowCount = (m_GroupBuyingItemCount > gbList.Count) ? gbList.Count : m_GroupBuyingItemCount;
        for (int i = 0; i < m_ShowCount; i++)
        {
            var gbInstance = m_ItemCache.OccupyItem();
            if (null != gbInstance)
            {
                gbInstance.UpdateItem(gbList[i], m_Control);
            }
        }

        mCellIndex = nCurPage;
        int totalPage = (nTotalCount % m_GroupBuyingItemCount == 0) ? (nTotalCount / m_GroupBuyingItemCount) : (nTotalCount / m_GroupBuyingItemCount + 1);
        if (nCurPage >= totalPage) nCurPage = totalPage - 1;
        if (null != mParentGrid)
        {
            mParentGrid.SyncCell(nCurPage, totalPage);
        }

        if (null != m_GroupBuyingList)
        {
            m_GroupBuyingList.Loading = false;
        }
    }

    void Awake()
    {
        if (m_GroupBuyingItemCount < 1)
        {
            m_GroupBuyingItemCount = 1;
        }
    }

    void OnDisable()
    {
        OnCellHide();
    }

    void OnDestory()
    {
        if (null != m_Control)
        {
            m_Control.DestorySearch(this);
        }
    }

    private void RequestInit()
    {
        if (null != m_Control)
        {
            m_Control.RequestSearch(this);
        }
    }

    private void HideAllGBItem()
    {
        if (null != m_ItemCache)
        {
            m_ItemCache.ResetCache();
        }
    }
}
