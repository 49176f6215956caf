/*
 * One page of the mall grid: a reused cell of an overlapped grid that holds m_GoodsCount
 * MallGoodsItem slots, which are created once. OnCellCreate binds the parent grid and its
 * MallGoodsGrid and instantiates the slots. OnCellSelect starts the InitMallUnitGoods coroutine,
 * which fills the slots for a page from the grid's goods list. OnCellShow and OnCellRefresh
 * re-evaluate the slots already filled, and OnCellHide, which also runs on disable, clears them.
 * MallGoodsGrid.Loading is true while slots are being changed.
 */
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Network.Mall;
using UnityEngine;

[RequireComponent(typeof(UISimpleGrid))]
public class MallGoodsUnit : UIOverlappedCell
{
    [SerializeField] GameObject m_GoodsItemPrefab = null;
    [SerializeField] UISimpleGrid m_SimpleGrid;
    /// <summary>
    /// Slots per page, kept at least 1 by Awake because it is the divisor in all page calculations.
    /// </summary>
    [SerializeField] int m_GoodsCount = 9;
    [SerializeField] Vector3 m_Shifting = Vector3.zero;

    /// <summary>
    /// Number of filled slots on the current page; only these are refreshed or shown again.
    /// </summary>
    int mShowCount = 0;
    MallGoodsItem[] mGoodsItemArr = null;

    MallGoodsGrid mMallGoodGrid = null;

    public int MallPage
    {
        get
        {
            return mCellIndex;
        }
    }

    void Awake()
    {
        if (m_GoodsCount < 1)
        {
            m_GoodsCount = 1;
        }
    }

    /// <summary>
    /// Disabling the cell clears its slots, so their icons are released.
    /// </summary>
    void OnDisable()
    {
        OnCellHide();
    }

    /// <summary>
    /// Ignores the incoming index and starts at page 0; the slots are created once the
    /// MallGoodsGrid is known, so they receive its mall control.
    /// </summary>
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;
        mShowCount = 0;
        mMallGoodGrid = parent.GetComponent<MallGoodsGrid>();
        CreateGoods();
    }

    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (mMallGoodGrid != null)
            {
                bool needGuide = false;
                // During the mall guide, the page is moved to the one holding the target item. For
                // example, with the target at list position 20 and 9 per page, 20 / 9 = page 2.
                // Null entries are logged and not counted. If the target is not found, the page
                // stays as it is.
                if (NewGuideData.m_GuideQuestState < 4
                    && NewGuideData.m_GuideQuestParam != 0
                    && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
                {
                    needGuide = true;
                }

                if (needGuide)
                {
                    int itemPlace = 0;
                    bool found = false;

                    List<MallGood> goodsList = mMallGoodGrid.GoodsList;
                    int count = goodsList.Count;
                    MallGood good;
                    for (int i = 0; i < count; i++)
                    {
                        good = goodsList[i];
                        if (good != null)
                        {
                            if (good.m_ItemInfo.m_nType == NewGuideData.m_GuideQuestParam)
                            {
                                found = true;
                                break;
                            }
                            itemPlace++;
                        }
                        else
                        {
                            Debug.LogError("MallGoodsUnit OnCellSelect failed.MallGood can not be null.");
                        }
                    }

                    if (found)
                    {
                        mCellIndex = itemPlace / m_GoodsCount;
                    }
                }

                StartCoroutine(InitMallUnitGoods(mCellIndex, mMallGoodGrid.TotalGoodsCount, mMallGoodGrid.GoodsList));
            }
            else
            {
                Debug.LogError("MallGoodsGrid can not be null in MallGoodsUnit OnCellSelect.");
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
            if (mMallGoodGrid != null)
            {
                for (int i = 0; i < mShowCount; i++)
                {
                    MallGoodsItem curGoodsItem = mGoodsItemArr[i].GetComponent<MallGoodsItem>();
                    if (curGoodsItem != null)
                    {
                        curGoodsItem.RefreshGoodItem();
                    }
                }
            }
            else
            {
                Debug.LogError("MallGoodsGrid can not be null in MallGoodsUnit OnCellRefresh.");
            }
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    /// <summary>
    /// Shows the first mShowCount slots with refreshed buttons and hides the rest, without
    /// rebinding goods.
    /// </summary>
    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;

        //防止延迟
        if (mMallGoodGrid != null)
        {
            mMallGoodGrid.Loading = true;
            int i = 0;
            for (; i < mShowCount; i++)
            {
                MallGoodsItem curGoodsItem = mGoodsItemArr[i].GetComponent<MallGoodsItem>();
                if (curGoodsItem != null)
                {
                    curGoodsItem.RefreshGoodItem();
                }

                mGoodsItemArr[i].gameObject.SetActive(true);
            }
            for (; i < m_GoodsCount; i++)
            {
                mGoodsItemArr[i].gameObject.SetActive(false);
            }
            mMallGoodGrid.Loading = false;
        }
        else
        {
            Debug.LogError("MallGoodsGrid can not be null in MallGoodsUnit OnCellRefresh.");
        }
    }

    /// <summary>
    /// Resets the page and count and unbinds every slot, which releases their icons.
    /// </summary>
    public override void OnCellHide()
    {
        mCellIndex = 0;
        mShowCount = 0;
        for (int i = 0; i < m_GoodsCount; i++)
        {
            MallGoodsItem curGoodsItem = mGoodsItemArr[i].GetComponent<MallGoodsItem>();
            if (curGoodsItem != null)
            {
                curGoodsItem.DestroyGoodItem();
            }

            mGoodsItemArr[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing once the array exists. Instances with no MallGoodsItem are destroyed and leave
    /// a null slot.
    /// </summary>
    void CreateGoods()
    {
        if (m_GoodsItemPrefab != null
            && mGoodsItemArr == null)
        {
            mGoodsItemArr = new MallGoodsItem[m_GoodsCount];
            for (int i = 0; i < m_GoodsCount; i++)
            {
                GameObject goods = Object.Instantiate(m_GoodsItemPrefab, m_GoodsItemPrefab.transform.position, m_GoodsItemPrefab.transform.rotation) as GameObject;
                if (goods != null)
                {
                    MallGoodsItem goodsItem = goods.GetComponent<MallGoodsItem>();
                    if (goodsItem != null)
                    {
                        m_SimpleGrid.AddItemToGrid(goods, m_Shifting);
                        // The mall control is set at creation, before any InitGoodItem, because
                        // the items dereference it during init.
                        if (mMallGoodGrid != null)
                        {
                            goodsItem.SetMallControl(mMallGoodGrid.MallControl);
                        }
                        else
                        {
                            Debug.LogError("MallGoodsList can not be null in MallGoodsUnit script.");
                        }
                        mGoodsItemArr[i] = goodsItem;
                    }
                    else
                    {
                        Object.Destroy(goods);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Computes the page's range and clamps it to the list. For example, with 9 per page, 20 goods
    /// and page 2, the start is 18 and the end of 26 is clamped to 19, giving 2 shown. With 0
    /// goods, 0 are shown.
    /// </summary>
    public IEnumerator InitMallUnitGoods(int curPage, int nTotalCount, List<LoveDance.Client.Network.Mall.MallGood> goodsList)
    {
        if (mMallGoodGrid != null)
        {
            mMallGoodGrid.Loading = true;
        }

        int startIndex = curPage * m_GoodsCount;
        int endIndex = startIndex + m_GoodsCount - 1;
        if (endIndex >= nTotalCount)
        {
            endIndex = nTotalCount - 1;
        }
        mShowCount = (endIndex - startIndex) + 1;

        //另外刷新
        foreach (MallGoodsItem item in mGoodsItemArr)
        {
            if (item != null)
            {
                item.DestroyGoodItem();
                item.gameObject.SetActive(false);
            }
        }

        // Binding waits until the end of the frame, and Loading stays true across the wait.
        yield return new WaitForEndOfFrame();

        for (int nIndex = 0; nIndex < mShowCount; nIndex++)
        {
            mGoodsItemArr[nIndex].gameObject.SetActive(true);
            MallGoodsItem curGoodsItem = mGoodsItemArr[nIndex].GetComponent<MallGoodsItem>();
            if (curGoodsItem != null)
            {
                curGoodsItem.InitGoodItem(goodsList[startIndex + nIndex]);
            }
        }

        mCellIndex = curPage;

        // Integer division gives the page count: (20 - 1) / 9 + 1 = 3. With 0 goods, -1 / 9
        // truncates to 0, so the result is 1 page.
        int nTotalPage = (nTotalCount - 1) / m_GoodsCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, nTotalPage);
        }

        if (mMallGoodGrid != null)
        {
            mMallGoodGrid.UpdatePageLabel(curPage, nTotalPage);
            mMallGoodGrid.Loading = false;
        }
    }
}
