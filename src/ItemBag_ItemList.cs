/*
 * Wraps the bag's UIOverlappedGrid, building it with a page count on the first ReinitList and
 * re-initialising it on later calls. The Loading setter shows or hides the spinner together with a
 * collider that blocks input.
 */
using UnityEngine;
using LoveDance.Client.Common;

public class ItemBag_ItemList : MonoBehaviour {
    [SerializeField]
    private UIOverlappedGrid m_Grid;

    [SerializeField]
    private UISprite m_LoadingAni;

    [SerializeField]
    private BoxCollider m_LoadingBlock;

    [SerializeField]
    private ArrangeAni m_ArrangeAni;
    
    private bool m_HasInit = false;

    private bool m_Loading = false;
    
    public bool HasInit
    {
        get
        {
            return m_HasInit;
        }

        set
        {
            m_HasInit = value;
        }
    }

    public bool Loading
    {
        set{
            m_Loading = value;
            m_LoadingAni.gameObject.SetActive(m_Loading);
            m_LoadingBlock.gameObject.SetActive(m_Loading);
        }
    }

    public ArrangeAni ArrangeAnimation
    {
        get{
            return m_ArrangeAni;
        }
    }
    
    public void ReinitList(int nPage)
    {
        // Only the first call passes nPage; later calls ignore it and re-initialise the existing
        // grid.
        if (!m_HasInit)
        {
            m_HasInit = true;
            m_Grid.InitGrid(nPage);
        }
        else
        {
            m_Grid.ReInitGrid();
        }
    }

    public void ShowList()
    {
        m_Grid.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_Grid.RefreshCell();
    }
}
