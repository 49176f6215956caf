/*
 * Wraps an overlapped grid. The first ReinitList initialises it with a page count, and later calls
 * re-initialise it. The Loading setter turns a spinner and an input-blocking collider on or off
 * together.
 */
using UnityEngine;

public class MagicArray_PreviewList : MonoBehaviour
{
    [SerializeField]
    UIOverlappedGrid m_OverLappedGrid;
    [SerializeField]
    UISprite m_SpriteLoading;
    [SerializeField]
    BoxCollider m_ColliderBlock;

    bool m_bHasInit;
    bool m_bIsLoading;

    public bool HasInit
    {
        get
        {
            return m_bHasInit;
        }
        set
        {
            m_bHasInit = value;
        }
    }

    public bool Loading
    {
        set
        {
            m_bIsLoading = value;
            m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
            m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
        }
    }

    /// <summary>
    /// page is used only on the first call; later calls go to ReInitGrid without it.
    /// </summary>
    public void ReinitList(int page)
    {
        if (!m_bHasInit)
        {
            m_bHasInit = true;
            m_OverLappedGrid.InitGrid(page);
        }
        else
        {
            m_OverLappedGrid.ReInitGrid();
        }
    }

    public void ShowList()
    {
        m_OverLappedGrid.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_OverLappedGrid.RefreshCell();
    }
}
