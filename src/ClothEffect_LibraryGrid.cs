/*
 * Holds the suit list that library pages read from and links the library controller to the
 * overlapped grid. RefreshSuitGrid copies the list, then either initialises the grid on the first
 * call or reinitialises it on later calls. Pages reach back through InfoList, TotalGoodsCount and
 * ClothEffectLibraryCtrl, toggle Loading while they fill, and report paging through
 * UpdatePageLabel.
 */
using UnityEngine;
using LoveDance.Client.Logic.ClothEffect;
using System.Collections.Generic;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;

public class ClothEffect_LibraryGrid : MonoBehaviour
{
    [SerializeField]
    ClothEffect_LibraryCtrl m_ClothEffectLibraryCtrl;
    [SerializeField]
    UIOverlappedGrid m_OverlappedGrid;
    [SerializeField]
    UISprite m_LoadingAni;
    [SerializeField]
    BoxCollider m_LoadingBlock;
    [SerializeField]
    UILabel mLabelPage;
    [SerializeField]
    GameObject m_ArrowTop;
    [SerializeField]
    GameObject m_ArrowBottom;

    /// <summary>
    /// Only the first RefreshSuitGrid initialises the grid; later calls reinitialise it.
    /// </summary>
    bool mHasInited = false;
    /// <summary>
    /// Owned copy: StoreNewGoodsList refills this same list object, so the reference returned by
    /// InfoList stays valid across refreshes.
    /// </summary>
    List<ClothEffectSuitData> m_InfoList = new List<ClothEffectSuitData>();
    public bool Loading
    {
        set
        {
            if (null != m_LoadingAni)
            {
                m_LoadingAni.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find mall goods loading animation");
            }

            if (null != m_LoadingBlock)
            {
                m_LoadingBlock.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find mall goods loading Block");
            }
        }
    }
    public ClothEffect_LibraryCtrl ClothEffectLibraryCtrl
    {
        get
        {
            return m_ClothEffectLibraryCtrl;
        }
    }
    public int TotalGoodsCount
    {
        get
        {
            return m_InfoList.Count;
        }
    }
    public List<ClothEffectSuitData> InfoList
    {
        get
        {
            return m_InfoList;
        }
    }

    void Awake()
    {
        // Starts with the spinner and the input block hidden.
        Loading = false;
    }

    public void RefreshSuitGrid(List<ClothEffectSuitData> infoList)
    {
        StoreNewGoodsList(infoList);

        if (!mHasInited)
        {
            mHasInited = true;
            InitList(2);
        }
        else
        {
            ReInitList();
        }
    }

    void StoreNewGoodsList(List<ClothEffectSuitData> infoList)
    {
        m_InfoList.Clear();
        m_InfoList.AddRange(infoList);
    }

    public void InitList(int nPage)
    {
        m_OverlappedGrid.InitGrid(nPage);
    }

    public void ReInitList()
    {
        m_OverlappedGrid.ReInitGrid();
    }

    public void UpdatePageLabel(int curPage, int totalPage)
    {
        // curPage is zero-based; for example, curPage 0 of 3 shows "1/3", hides the top arrow and
        // shows the bottom one, while curPage 2 of 3 shows the top arrow only.
        mLabelPage.text = string.Format("{0}/{1}", curPage + 1, totalPage);
        bool bArrowTop = curPage > 0;
        bool bArrowBottom = curPage + 1 < totalPage;
        m_ArrowTop.SetActive(bArrowTop);
        m_ArrowBottom.SetActive(bArrowBottom);
    }
}
