/*
 * One page of the overlapped bag grid, holding up to m_ItemCount item cells drawn from a pooled
 * cache. Selecting or refreshing the page turns on the list's loading state and asks ItemBagGrid
 * to search. The results come back through InitItems, which fills the cells, records the page and
 * syncs the page total with the parent grid. Hiding or disabling the page clears its index and
 * returns its cells to the cache.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network.Item;


public class ItemBag_ItemUnit : UIOverlappedCell {
    
    [SerializeField]
    private int m_ItemCount = 9;
    
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    [SerializeField]
    private GameObject m_ItemPrefab;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;


    private int m_ShowCount = 0;

    private ItemBagControl m_Control;
    private ItemBagGrid m_Grid;
    private ItemBag_ItemList m_ItemList;
    
    private DragpanelItemCache<ItemBag_Item> m_ItemCache;

    public int ItemPage
    {
        get{
            return mCellIndex;
        }
    }

    public int ItemCount
    {
        get{
            return m_ItemCount;
        }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // Index 0 means no page is bound; OnCellShow and InitItems set the real page.
        mCellIndex = 0;

        m_Control = NGUITools.FindInParents<ItemBagControl>(gameObject);
        m_Grid = NGUITools.FindInParents<ItemBagGrid>(gameObject);
        m_ItemList = NGUITools.FindInParents<ItemBag_ItemList>(gameObject);
    }
    
    public override void OnCellSelect(int nCellIndex)
    {
        // A mismatched index only logs an error and requests nothing.
        if (mCellIndex == nCellIndex)
        {
            if (m_ItemList != null)
            {
                m_ItemList.Loading = true;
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
        m_ShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (m_ItemList != null)
            {
                m_ItemList.Loading = true;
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
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_ShowCount = 0;

        if (m_ItemList != null && m_ItemList.ArrangeAnimation != null)
        {
            m_ItemList.ArrangeAnimation.Hide();
        }

        HideAllItem();
    }

    public void InitItems(int nCurPage, int nTotalCount, List<CItemBase> itemList)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<ItemBag_Item>(
                m_ItemPrefab, m_SimpleGrid, m_Shifting);
        }
        
        HideAllItem();
        // Shows at most one page's worth: with 9 per page and 4 items, 4 cells are filled.
        m_ShowCount = (m_ItemCount > itemList.Count) ? itemList.Count : m_ItemCount;

        for (int i = 0; i < m_ShowCount; ++i)
        {
            ItemBag_Item item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                // The 1-based index feeds the item's guide-arrow direction.
                item.InitBagItem(itemList[i], m_Control, i+1);
            }
        }

        mCellIndex = nCurPage;
        // Ceiling division: 20 items at 9 per page gives 2 remainder 2, so 3 pages; 18 items gives
        // 2 pages and 0 items gives 0.
        int nPageTotal = (nTotalCount % m_ItemCount == 0) ? (nTotalCount / m_ItemCount) : (nTotalCount / m_ItemCount + 1);
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(nCurPage, nPageTotal);
        }
    }

    public void RefresItemDetialInfo()
    {
        // An answer (the cool-downs) may come before InitItems has created the cache: nothing is shown yet.
        if (m_ItemCache == null)
        {
            return;
        }
        int count = m_ItemCache.ItemList.Count;
        for (int i=0; i<count; ++i)
        {
            m_ItemCache.ItemList[i].RefreshItemDetialInfo();
        }
    }
    
    private void Awake()
    {
        // The clamp keeps the page-total division from ever dividing by zero.
        if (m_ItemCount < 1)
        {
            m_ItemCount = 1;
        }
    }

    void OnDestroy()
    {
        if (m_Grid != null)
        {
            m_Grid.DestorySearch(this);
        }
    }

    void OnDisable()
    {
        // Disabling the page is handled like hiding it, so its cells go back to the cache.
        OnCellHide();
    }

    private void RequestInit()
    {
        if (m_Grid != null)
        {
            m_Grid.RequestSearch(this);
        }
    }
    
    private void HideAllItem()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}
