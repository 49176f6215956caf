/*
 * Pages store goods through an overlapped grid of cell units. InitEggList sets the page and builds
 * or rebuilds the grid. When a unit is selected or refreshed it calls ChangeCurUnit, which takes
 * the page from that unit, updates the page label and loads that page's slice of goods into the
 * unit as a coroutine, with a loading overlay blocking input meanwhile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PetMallUI_StoreList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_Grid;

    [SerializeField]
    private UISprite m_LoadingAni;

    [SerializeField]
    private BoxCollider m_LoadingBlock;

    [SerializeField]
    private PetMallUI_Store m_Control;
    
    private bool m_hasInit = false;
    private int m_nCurPage; // 当前页码
    private PetMallUI_StoreUnit m_curPetStoreUnit; //当前选择列表所在的Uint界面

    public bool Loading
    {
        set
        {
            if (m_LoadingAni != null)
            {
                m_LoadingAni.gameObject.SetActive(value);
            }
            if (m_LoadingBlock != null)
            {
                m_LoadingBlock.gameObject.SetActive(value);
            }
        }
    }

    public void InitEggList(int nPage)
    {
        m_nCurPage = nPage;
        ReinitList();
    }

    public void ChangeCurUnit(PetMallUI_StoreUnit petHatchUnit)
    {
        m_curPetStoreUnit= petHatchUnit;
        m_nCurPage = m_curPetStoreUnit.StoreEggPage;        
        m_Control.RefreshPage(m_nCurPage);

        InitListItem();
    }

    public void InitListItem()
    {
        // Page 2 with 6 goods per page starts at index 12 and asks for up to 6 goods.
        int startIndex = m_nCurPage * m_Control.ItemCount;
        List<LoveDance.Client.Network.Mall.MallGood> eggList = PetMallData.GetRange(m_Control.CurGoodsType, startIndex, m_Control.ItemCount);
        // Stops any earlier page load so two loads never fill units at once.
        StopAllCoroutines();
        StartCoroutine(CreateEggList(eggList));
    }

    private IEnumerator CreateEggList(List<LoveDance.Client.Network.Mall.MallGood> eggList)
    {
        Loading = true;
        IEnumerator itor = m_curPetStoreUnit.CreateEggItems(m_nCurPage, eggList);
        while (itor.MoveNext())
        {
            yield return null;
        }        
        Loading = false;
    }

    public void ReinitList()
    {
        // The first call builds the grid, and later calls reinit the one already built.
        if (!m_hasInit)
        {
            m_Grid.InitGrid(2);
            m_hasInit = true;
        }
        else
        {
            m_Grid.ReInitGrid();
        }
    }

    public void RefreshCurrent()
    {
        m_Grid.RefreshCell();
    }

}
