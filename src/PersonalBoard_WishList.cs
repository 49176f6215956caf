/*
 * Wraps the overlapped grid of wish pages together with its loading indicator. ReinitList calls
 * InitGrid with the given page on first use and ReInitGrid after that. Setting HasInit to false
 * forces a full InitGrid again.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class PersonalBoard_WishList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_GridWish;
    [SerializeField]
    private UISprite m_SpriteLoading;
    [SerializeField]
    private BoxCollider m_ColliderBlock;
    private bool m_bHasInit;
    private bool m_bIsLoading;

    public bool HasInit
    {
        get
        {
            return this.m_bHasInit;
        }
        set
        {
            this.m_bHasInit = value;
        }
    }

    public bool Loading
    {
        set
        {
            this.m_bIsLoading = value;
            // The spinner and the blocking collider are switched together, so the collider is
            // active exactly while loading is shown.
            this.m_SpriteLoading.gameObject.SetActive(this.m_bIsLoading);
            this.m_ColliderBlock.gameObject.SetActive(this.m_bIsLoading);
        }
    }

    public void ReinitList(int page)
    {
        if (!this.m_bHasInit)
        {
            this.m_bHasInit = true;
            this.m_GridWish.InitGrid(page);
        }
        else
        {
            this.m_GridWish.ReInitGrid();
        }
    }

    public void ShowList()
    {
        this.m_GridWish.ShowGrid();
    }

    public void RefreshCurrent()
    {
        this.m_GridWish.RefreshCell();
    }
}
