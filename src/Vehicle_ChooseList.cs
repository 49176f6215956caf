/*
 * Wraps the overlapped grid that pages the vehicle list. The first ReinitList builds the grid with
 * a page count, and later calls re-initialise it. The Loading setter shows a spinner and an
 * input-blocking collider together while a page waits for data.
 */
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Vehicle;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Vehicle;

public class Vehicle_ChooseList : MonoBehaviour
{
    #region Field

    [SerializeField]
    UIOverlappedGrid            m_OverLappedGrid        = null;
    [SerializeField]
    UISprite                    m_SpriteLoading         = null;
    [SerializeField]
    BoxCollider                 m_ColliderBlock         = null;
    /// <summary>
    /// 网络断开，需要重置，再次连接
    /// </summary>
    bool                        m_bHasInit              = false;
    bool                        m_bIsLoading            = false;

    #endregion

    #region Public

    /// <summary>
    /// 网络断开，需要重置，再次连接
    /// </summary>
    public bool HasInit
    {
        set
        { 
            m_bHasInit = value; 
        }
        get 
        {
            return m_bHasInit;
        }
    }

    public bool Loading
    {
        set
        {
            m_bIsLoading = value;

            // The spinner and the blocking collider always follow the same flag, so input is
            // blocked exactly while loading shows.
            m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
            m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
        }
    }

    public void ReinitList( int page )
    {
        // The page argument is used only on the first call. Setting HasInit to false makes the
        // next call rebuild through InitGrid.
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
        // Reloads the page currently shown; the window calls this when vehicle items change.
        m_OverLappedGrid.RefreshCell();
    }


    #endregion
}
