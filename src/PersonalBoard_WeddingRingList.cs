/*
 * Wraps the overlapped grid of ring pages. The first ReinitList call initialises the grid with the
 * given count and later calls re-initialise it. Loading shows or hides the spinner and a blocking
 * collider together, and ShowList and RefreshCurrent forward to the grid.
 */
using UnityEngine;

/// <summary>
/// 婚戒列表控制类
/// </summary>
public class PersonalBoard_WeddingRingList:MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_GridRing = null;

    [SerializeField]
    private UISprite m_SpriteLoading = null;

    [SerializeField]
    private BoxCollider m_ColliderBlock = null;

    /// <summary>
    /// Setting HasInit to false makes the next ReinitList build the grid again through InitGrid.
    /// </summary>
    private bool m_bHasInit = false;

    private bool m_bIsLoading = false;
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
            // The collider is shown with the spinner, so input is blocked while loading.
            m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
        }
    }

    /// <summary>
    /// 重新整理列表
    /// </summary>
    public void ReinitList(int page)
    {
        // The parameter is passed straight to InitGrid; both board controls pass 2.
        if (!m_bHasInit)
        {
            m_bHasInit = true;
            m_GridRing.InitGrid(page);
        }
        else
        {
          m_GridRing.ReInitGrid();
        }
    }

    /// <summary>
    /// 显示页列表
    /// </summary>
    public void ShowList()
    {
        m_GridRing.ShowGrid();
    }

    /// <summary>
    /// 刷新当前页
    /// </summary>
    public void RefreshCurrent()
    {
        m_GridRing.RefreshCell();
    }
}
