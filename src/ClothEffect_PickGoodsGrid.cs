    /*
     * Lists a filter's goods in a fixed pool of page slots. RefreshGoodsByType builds the pool
     * once, collects goods from the seed, moves the guide item to the front in guide mode, and
     * starts a coroutine that fills the current page and updates the previous and next buttons.
     * The page buttons change m_CurPage and rerun the same coroutine. RefreshList only redraws the
     * tick state of visible items after ClothEffect_PickCtrl changes its selection. A loading
     * spinner and a blocking collider stay visible while a page fills.
     */
    using UnityEngine;
using LoveDance.Client.Logic.ClothEffect;
using System.Collections.Generic;
using System.Collections;
using LoveDance.Client.Logic;
using LoveDance.Client.Data;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using System;

public class ClothEffect_PickGoodsGrid : MonoBehaviour
{
    #region Field

    /// <summary>
    /// Sets the number of pooled item slots, which is also the number of goods per page. Slots
    /// beyond ClothEffect_PickPageGrid's transforms are left unparented.
    /// </summary>
    [SerializeField]
    private int m_GoodsCount = 8;

    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private ClothEffect_PickCtrl m_UICtrl;
    [SerializeField]
    private ClothEffect_PickPageGrid m_PageGrid;

    [SerializeField]
    private UISprite m_LoadingAni;
    [SerializeField]
    private BoxCollider m_LoadingBlock;
    [SerializeField]
    private GameObject m_BtnPre;
    [SerializeField]
    private GameObject m_BtnNext;

    private bool mHasInited = false;
    /// <summary>
    /// Counts the items filled on the current page; RefreshState and DestroyGrid walk only these.
    /// </summary>
    private int mShowCount = 0;
    private ClothEffect_PickItem[] mGoodsItemArr = null;
    private List<CItemBase> m_goodsList = new List<CItemBase>();

    /// <summary>
    /// Zero-based page index. m_Totalpage holds the page count from the last fill.
    /// </summary>
    private int m_CurPage = 0;
    private int m_Totalpage = 0;

    private bool m_InGuide;
    /// <summary>
    /// Maps clothing filters to cloth types. Seal has no entry because GetGoodsList asks the seed
    /// for seals directly.
    /// </summary>
    private Dictionary<ClothEffectFilter, ItemCloth_Type> m_DicCloth = new Dictionary<ClothEffectFilter, ItemCloth_Type>(); 

    #endregion

    #region Public Method

    /// <summary>
    /// Shows or hides the spinner and the blocking collider together; if either is missing, only a
    /// warning is logged.
    /// </summary>
    public bool Loading
    {
        set
        {
            if (m_LoadingAni != null)
            {
                m_LoadingAni.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find mall goods loading animation");
            }

            if (m_LoadingBlock != null)
            {
                m_LoadingBlock.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find mall goods loading Block");
            }
        }
    }

    /// <summary>
    /// The pool is built on first use only. Each call restarts at page zero and lists just the one
    /// filter.
    /// </summary>
    public void RefreshGoodsByType(ClothEffectFilter type, IClothEffectSeed seed, bool inGuide, uint guideItemType)
    {
        if (!mHasInited)
        {
            CreateGoods();
            mHasInited = true;
        }
         m_CurPage = 0;
         m_InGuide = inGuide;
         RefreshGoods_ByTypeArray(new ClothEffectFilter[] { type }, seed, guideItemType);
    }

    public void RefreshList()
    {
        RefreshState();
    }

    /// <summary>
    /// Releases the icons of the shown items without deactivating them or touching the goods list.
    /// </summary>
    public void DestroyGrid()
    {
        for (int i = 0; i < mShowCount; ++i)
        {
            mGoodsItemArr[i].DestroyGoodItem();
        }
    }
    #endregion

    #region Private Method

    private void RefreshGoods_ByTypeArray(ClothEffectFilter[] types, IClothEffectSeed seed, uint guideItemType)
    {
        List<CItemBase> goodsList = GetGoodsList(types, seed);
        StoreNewGoodsList(goodsList, guideItemType);
        _RefreshList();
    }

    private void RefreshState()
    {
        for (int i = 0; i < mShowCount; ++i)
        {
            mGoodsItemArr[i].RefreshItem(m_InGuide);
        }
    }

    /// <summary>
    /// Runs once per component, so the Dictionary.Add calls never meet a duplicate key.
    /// </summary>
    private void Awake()
    {
        Loading = false;
        m_DicCloth.Add(ClothEffectFilter.Hair, ItemCloth_Type.ItemCloth_Type_Hair);
        m_DicCloth.Add(ClothEffectFilter.Coat, ItemCloth_Type.ItemCloth_Type_Body);
        m_DicCloth.Add(ClothEffectFilter.Pant, ItemCloth_Type.ItemCloth_Type_Leg);
        m_DicCloth.Add(ClothEffectFilter.Shoes, ItemCloth_Type.ItemCloth_Type_Feet);
        m_DicCloth.Add(ClothEffectFilter.Suit, ItemCloth_Type.ItemCloth_Type_Suit);
    }

    private void _RefreshList()
    {
        StartCoroutine(InitUnitGoods(m_CurPage));
    }

    /// <summary>
    /// Concatenates the goods for each filter in order; a filter that is neither Seal nor mapped
    /// adds nothing.
    /// </summary>
    private List<CItemBase> GetGoodsList(ClothEffectFilter[] types, IClothEffectSeed seed)
    {
        List<CItemBase> goodsList = new List<CItemBase>();

        for (int i = 0; i < types.Length; i++)
        {
            if (types[i] == ClothEffectFilter.Seal)
            {
                goodsList.AddRange(seed.GetSealList());
                continue;
            }

            if (m_DicCloth.ContainsKey(types[i]))
            {
                goodsList.AddRange(seed.GetClothListByType(m_DicCloth[types[i]]));
                continue;
            }
        }

        return goodsList;
    }

    /// <summary>
    /// In guide mode, the first item whose type equals guideItemType is pulled out and placed first
    /// so it lands on page one; if none matches, the order is unchanged. The Remove affects only
    /// the fresh list built by GetGoodsList.
    /// </summary>
    private void StoreNewGoodsList(List<CItemBase> goodsList, uint guideItemType)
    {
        m_goodsList.Clear();
        if (m_InGuide)
        {
            CItemBase targetItem = null;
            for (int i = 0; i < goodsList.Count; i++)
            {
                CItemBase item = goodsList[i];
                if (item.ItemInfo.m_nType == guideItemType)
                {
                    targetItem = item;
                    break;
                }
            }
            if (targetItem != null)
            {
                goodsList.Remove(targetItem);
                m_goodsList.Add(targetItem);
            }
        }
        m_goodsList.AddRange(goodsList);
    }

    /// <summary>
    /// Each instance is parented into slot i and wired to the controller. An instance lacking
    /// ClothEffect_PickItem is destroyed, which leaves a null slot in the pool.
    /// </summary>
    private void CreateGoods()
    {
        // only create goods once.
        if ((m_ItemPrefab != null) && (mGoodsItemArr == null))
        {
            mGoodsItemArr = new ClothEffect_PickItem[m_GoodsCount];
            for (int i = 0; i < m_GoodsCount; i++)
            {
                GameObject go = (GameObject)Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation);
                if (go != null)
                {
                    ClothEffect_PickItem curItemCtrl = go.GetComponent<ClothEffect_PickItem>();
                    if (curItemCtrl != null)
                    {
                        m_PageGrid.AddItemToGrid(go, i);
                        curItemCtrl.SetControl(m_UICtrl);
                        mGoodsItemArr[i] = curItemCtrl;
                    }
                    else
                    {
                        Destroy(go);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Example with 8 slots and 20 goods on page index 2: start is 16, end is 23 clamped to 19, so
    /// 4 items show, and the total page count is 19/8+1 = 3. With no goods, end is -1, nothing
    /// shows, and the total page count comes out as 1.
    /// </summary>
    private IEnumerator InitUnitGoods(int curPage)
    {
        Loading = true;

        int startIndex = curPage * m_GoodsCount;
        int endIndex = startIndex + m_GoodsCount - 1;
        if (endIndex >= m_goodsList.Count)
        {
            endIndex = m_goodsList.Count - 1;
        }
        mShowCount = endIndex - startIndex + 1;

        // Every pooled item is cleared and hidden first, so slots past mShowCount do not keep the
        // previous page's goods.
        for (int i = 0; i < mGoodsItemArr.Length; i++)
        {
            ClothEffect_PickItem item = mGoodsItemArr[i];
            if (item != null)
            {
                item.DestroyGoodItem();
                item.gameObject.SetActive(false);
            }
        }

        // The slots are filled only after the end of the current frame, with Loading still on.
        yield return new WaitForEndOfFrame();
        for (int nIndex = 0; nIndex < mShowCount; ++nIndex)
        {
            mGoodsItemArr[nIndex].gameObject.SetActive(true);
            ClothEffect_PickItem curGoodsItem = mGoodsItemArr[nIndex];
            if (curGoodsItem != null)
            {
                curGoodsItem.InitGoodItem(m_goodsList[startIndex + nIndex], m_InGuide);
            }
        }

        int totalPage = (m_goodsList.Count - 1) / m_GoodsCount + 1;
        UpdatePage(curPage + 1, totalPage);
        Loading = false;
    }

    //  更新翻页
    private void UpdatePage(int curPage, int totalPage)
    {
        // curPage here is one-based. The previous button hides on page 1 and the next button hides
        // on the last page, so a single page hides both.
        m_Totalpage = totalPage;

        m_BtnPre.SetActive(true);
        m_BtnNext.SetActive(true);

        if (totalPage > 0)
        {
            // hide the prev page button
            if (curPage == 1)
            {
                m_BtnPre.SetActive(false);
            }

            // hide next page button
            if (curPage == totalPage)
            {
                m_BtnNext.SetActive(false);
            }
        }
        else
        {
            m_BtnPre.SetActive(false);
            m_BtnNext.SetActive(false);
        }
    }

    /// <summary>
    /// Both buttons keep m_CurPage between 0 and m_Totalpage - 1 and refill the page only when it
    /// actually changes.
    /// </summary>
    private void OnClickPre()
    {
        if (m_CurPage > 0)
        {
            m_CurPage--;
            _RefreshList();
        }
    }

    private void OnClickNext()
    {
        if (m_CurPage + 1 < m_Totalpage)
        {
            m_CurPage++;
            _RefreshList();
        }
    }
    #endregion
}
