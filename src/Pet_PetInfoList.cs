/*
 * Wraps a UIOverlappedGrid of pet cells with a loading state that shows a spinner sprite and
 * activates a blocking collider together. ReinitList builds the grid once with the given page
 * value. After that it only re-initializes the grid, ignoring the page argument.
 */
using UnityEngine;


public class Pet_PetInfoList : MonoBehaviour
{

    [SerializeField]
    private UIOverlappedGrid m_GridPetInfo;


    [SerializeField]
    private UISprite m_SpriteLoading;

    [SerializeField]
    private BoxCollider m_ColliderBlock;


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
            // Both objects follow the one flag, so the collider is active exactly while the
            // spinner shows.
            m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
            m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
        }
    }

    public void ReinitList(int page)
    {
        if (!m_bHasInit)
        {
            m_bHasInit = true;
            m_GridPetInfo.InitGrid(page);
        }
        else
        {
            m_GridPetInfo.ReInitGrid();
        }
    }


    public void ShowList()
    {
        m_GridPetInfo.ShowGrid();
    }
    public void RefreshCurrent()
    {
        m_GridPetInfo.RefreshCell();
    }
}
