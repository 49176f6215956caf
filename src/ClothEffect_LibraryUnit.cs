/*
 * Represents one page of the overlapped grid, holding a fixed array of m_GoodsCount library items
 * taken from a DragpanelItemCache when the cell is created. When the grid selects this cell,
 * InitMallUnitGoods clears all items, waits until the end of the frame, fills the items for this
 * page's slice of the grid's InfoList and previews the first suit. It then syncs the page count to
 * the parent grid and updates the page label. OnCellShow and OnCellRefresh act only on the items
 * counted in mShowCount, and OnCellHide, which also runs on disable, clears the items and resets
 * the index and count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Data.StaticData;

[RequireComponent(typeof(UISimpleGrid))]
public class ClothEffect_LibraryUnit : UIOverlappedCell
{
    [SerializeField]
    GameObject m_ItemPrefab;
    /// <summary>
    /// Items per page; Awake raises values below 1 to 1, so the page arithmetic never divides by
    /// zero.
    /// </summary>
    [SerializeField]
    int m_GoodsCount = 8;
    [SerializeField]
    UnityEngine.Vector3 m_Shifting = UnityEngine.Vector3.zero;
    [SerializeField]
    UISimpleGrid m_SimpleGrid;

    /// <summary>
    /// Number of items filled for the current page; only InitMallUnitGoods sets it above zero.
    /// </summary>
    int mShowCount = 0;
    /// <summary>
    /// Created once by CreateGoods with m_GoodsCount slots; a slot stays null if the cache returns
    /// no item.
    /// </summary>
    ClothEffect_LibraryItem[] mItemArr = null;
    ClothEffect_LibraryGrid mItemGrid = null;
    DragpanelItemCache<ClothEffect_LibraryItem> m_ItemCache = null;

    public int Page
    {
        get
        {
            return mCellIndex;
        }
    }

	void Awake()
	{
        if(m_GoodsCount < 1)
        {
            m_GoodsCount = 1;
        }
	}

    void OnDisable()
    {
        OnCellHide();
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index passed in is not used; both index and count start at 0 until the cell is shown
        // or selected.
        mCellIndex = 0;
        mShowCount = 0;

        mItemGrid = parent.GetComponent<ClothEffect_LibraryGrid>();

        CreateGoods();
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Selection fills the items only when OnCellShow has already given this cell the same
        // index.
        if (mCellIndex == nCellIndex)
        {
            if (null != mItemGrid)
            {
                StartCoroutine(InitMallUnitGoods(mCellIndex, mItemGrid.TotalGoodsCount, mItemGrid.InfoList));
            }
            else
            {
                Debug.LogError("ClothEffect_LibraryGrid can not be null in ClothEffect_LibraryUnit OnCellSelect.");
            }
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (null != mItemGrid)
            {
                for (int nIndex = 0; nIndex < mShowCount; ++nIndex)
                {
                    ClothEffect_LibraryItem item = mItemArr[nIndex].GetComponent<ClothEffect_LibraryItem>();
                    if (null != item)
                    {
                        item.RefreshItem();
                    }
                }
            }
            else
            {
                Debug.LogError("mItemGrid can not be null in ClothEffect_LibraryUnit OnCellRefresh.");
            }
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        if (null != mItemGrid)
        {
            mItemGrid.Loading = true;
            // Items up to mShowCount are shown and the rest are hidden; before any selection
            // mShowCount is 0, so every item is hidden.
            int nIndex = 0;
            for (; nIndex < mShowCount; ++nIndex)
            {
                ClothEffect_LibraryItem item = mItemArr[nIndex].GetComponent<ClothEffect_LibraryItem>();
                if (null != item)
                {
                    item.RefreshItem();
                }   
                mItemArr[nIndex].gameObject.SetActive(true);
            }
            for (; nIndex < m_GoodsCount; ++nIndex)
            {
                mItemArr[nIndex].gameObject.SetActive(false);
            }
            mItemGrid.Loading = false;
        }
        else
        {
            Debug.LogError("mItemGrid can not be null in ClothEffect_LibraryUnit OnCellRefresh.");
        }
    }

    public override void OnCellHide()
    {
        // Resetting mShowCount means a later OnCellShow hides every item until the page is
        // selected and refilled.
        mCellIndex = 0;
        mShowCount = 0;
        for (int nIndex = 0; nIndex < m_GoodsCount; ++nIndex)
        {
            ClothEffect_LibraryItem item = mItemArr[nIndex].GetComponent<ClothEffect_LibraryItem>();
            if (null != item)
            {
                item.DestroyItem();
            }
            mItemArr[nIndex].gameObject.SetActive(false);
        }
    }

    void CreateGoods()
    {
        // Runs only once per unit, because mItemArr is set here and never cleared.
        if (null != m_ItemPrefab && null == mItemArr)
        {
            mItemArr = new ClothEffect_LibraryItem[m_GoodsCount];

            if (null == m_ItemCache)
            {
                m_ItemCache = new DragpanelItemCache<ClothEffect_LibraryItem>(m_ItemPrefab, m_SimpleGrid, m_Shifting);
            }

            for (int i = 0; i < m_GoodsCount; ++i)
            {
                ClothEffect_LibraryItem item = m_ItemCache.OccupyItem();
                if (null != item)
                {
                    mItemArr[i] = item;
                    // Items already linked by an earlier owner keep their controller.
                    if (!item.HasInit() && null != mItemGrid)
                    {
                        item.SetClothEffectLibraryCtrl(mItemGrid.ClothEffectLibraryCtrl);
                    }
                }
            }
        }
    }

    public IEnumerator InitMallUnitGoods(int curPage, int nTotalCount, List<ClothEffectSuitData> infoList)
    {
        if (null != mItemGrid)
        {
            mItemGrid.Loading = true;
        }

        // Example with 8 items per page and 19 suits: page 2 gives start 16 and end 23, which is
        // clamped to 18, so 3 items are shown.
        int startIndex = curPage * m_GoodsCount;
        int endIndex = startIndex + m_GoodsCount - 1;
        if (endIndex >= nTotalCount)
        {
            endIndex = nTotalCount - 1;
        }

        mShowCount = endIndex - startIndex + 1;

        // Every slot is cleared first, so items left from the previous page release their icons
        // before they are reused.
        for (int i = 0; i < mItemArr.Length; ++i)
        {
            ClothEffect_LibraryItem item = mItemArr[i];
            if (null != item)
            {
                item.DestroyItem();
                item.gameObject.SetActive(false);
            }
        }
        // The items are filled at the end of the frame, after the cleared items have been
        // deactivated.
        yield return new WaitForEndOfFrame();

        for (int nIndex = 0; nIndex < mShowCount; ++nIndex)
        {
            mItemArr[nIndex].gameObject.SetActive(true);
            ClothEffect_LibraryItem curGoodsItem = mItemArr[nIndex].GetComponent<ClothEffect_LibraryItem>();
            if (null != curGoodsItem)
            {
                curGoodsItem.InitItem(infoList[startIndex + nIndex]);
                // Filling a page also selects its first item and loads that item's preview,
                // replacing any earlier selection.
                if(nIndex == 0)
                {
                    curGoodsItem.ShowPreview();
                }
            }
        }

        mCellIndex = curPage;
        // Ceiling division: 19 suits at 8 per page gives 18/8+1 = 3 pages; with 0 suits, -1/8
        // truncates to 0, giving 1 page and mShowCount 0.
        int nTotalPage = (nTotalCount - 1) / m_GoodsCount + 1;
        if (null != mParentGrid)
        {
            mParentGrid.SyncCell(curPage, nTotalPage);
        }

        if (null != mItemGrid)
        {
            mItemGrid.UpdatePageLabel(curPage, nTotalPage);
            mItemGrid.Loading = false;
        }
    }
}
