/*
 * Wraps the overlapped storey grid along with a loading indicator. Setting Loading shows or hides
 * the loading sprite and the blocking collider together. ReinitList builds the grid on its first
 * call and rebuilds it on later calls.
 */
using UnityEngine;

using LoveDance.Client.Network.DanceGroupChallenge;

public class DanceGroup_ChallengeStoreyList : MonoBehaviour
{
    // UI 元素
    [SerializeField]
    private UIOverlappedGrid m_StoreyGrid;
    [SerializeField]
    private UISprite m_SpriteLoading;
    [SerializeField]
    private BoxCollider m_ColliderBlock;

    // 数据
    private bool m_bHasInit = false;
    public bool HasInit
    {
        get { return m_bHasInit; }
        set { m_bHasInit = value; }
    }

    private bool m_bIsLoading;
    /// <summary>
    /// Write-only: the spinner and the input-blocking collider always change together.
    /// </summary>
    public bool Loading
    {
        set
        {
            m_bIsLoading = value;
            m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
            m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
        }
    }

    // action
    public void ReinitList(int page)
    {
        // The page count is used only on the first call; later calls ignore it and rebuild the
        // existing grid.
        if (m_bHasInit == false)
        {
            m_bHasInit = true;
            m_StoreyGrid.InitGrid(page);
        }
        else
        {
            m_StoreyGrid.ReInitGrid();
        }
    }

    public void ShowList()
    {
        m_StoreyGrid.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_StoreyGrid.RefreshCell();
    }
}
