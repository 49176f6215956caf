/*
 * Wraps the overlapped grid of group-buying pages. It shows a blocking loading overlay while a
 * page is being fetched, and during an on-sale period it reloads the current page 30 seconds after
 * each load ends.
 */
using UnityEngine;
using LoveDance.Client.Logic.Mall;

public class MallSpecialUI_GroupBuyingList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_GroupBuyingGrid;

    [SerializeField]
    private UISprite m_LoadingAni;

    [SerializeField]
    private BoxCollider m_LoadingBlock;

    private bool m_HasInit = false;
    private bool m_Loading = false;

    private float m_RefreshTime = 30.0f;
    
    public bool HasInit
    {
        get { return m_HasInit; }
        set { m_HasInit = value; }
    }

    /// <summary>
    /// Setting false while on sale starts the 30-second timer; setting true, or any other state,
    /// stops it. A refresh sets Loading to true through the cell, and the reply sets it back to
    /// false, which starts the timer again.
    /// </summary>
    public bool Loading
    {
        set 
        { 
            m_Loading = value;

            if (!m_Loading && (MallSpecialData.m_GroupBuyingState == (byte)GroupBuyingState.OnSale))
            {
                m_RefreshTime = 30.0f;
            }
            else
            {
                m_RefreshTime = 0.0f;
            }

            m_LoadingAni.gameObject.SetActive(m_Loading);
            m_LoadingBlock.gameObject.SetActive(m_Loading);
        }
    }

    void Update()
    {
        if (m_RefreshTime > 0f)
        {
            m_RefreshTime -= Time.deltaTime;
            if (m_RefreshTime <= 0f)
            {
                RefreshCurrent();
            }
        }
    }

    /// <summary>
    /// nPage is used only on the first call; later calls reinitialise the existing grid.
    /// </summary>
    public void ReinitList(int nPage)
    {
        if (!m_HasInit)
        {
            m_HasInit = true;
            m_GroupBuyingGrid.InitGrid(nPage);
        }
        else
        {
            m_GroupBuyingGrid.ReInitGrid();
        }
    }

    public void ShowList()
    {
        m_GroupBuyingGrid.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_GroupBuyingGrid.RefreshCell();
    }
}
