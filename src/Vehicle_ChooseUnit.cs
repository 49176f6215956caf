/*
 * Represents one page of the overlapped vehicle grid, holding up to m_nVehicleCount choice cells.
 * When the grid selects or refreshes this page, it shows the loading cover and asks
 * Vehicle_ChooseWnd for data via RequestSearch. The window answers by calling InitVehicles.
 * InitVehicles fills the cells, hides the cover, and reports the current page and total page count
 * back to the grid. mCellIndex holds the page number and is reset to 0 on create and hide.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Vehicle;

public class Vehicle_ChooseUnit : UIOverlappedCell
{
    #region Field

    [SerializeField]
    int             m_nVehicleCount     = 9;

    [SerializeField]
    UISimpleGrid    m_SimpleGrid        = null;

    [SerializeField]
    GameObject      m_GoVehiclePrefab   = null;
    [SerializeField]
    Vector3         m_VectShifting      = Vector3.zero;

    int                                         m_nShowCount        = 0;
    Vehicle_ChooseWnd                           m_VehicleControl    = null;
    Vehicle_ChooseList                          m_VehicleList       = null;    
    DragpanelItemCache<Vehicle_ChooseItem>      m_ItemCache         = null;

    #endregion

    #region Public

    /// <summary>
    /// The window reads this as the page number to fetch.
    /// </summary>
    public int VehicleChoosePage
    {
        get
        {
            return mCellIndex;
        }
    }

    public int VehicleCount
    {
        get
        {
            return m_nVehicleCount;
        }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;

        // Both parents are looked up once at creation. Either may be missing, so each use is
        // null-tested.
        m_VehicleControl = NGUITools.FindInParents<Vehicle_ChooseWnd>(gameObject);
        m_VehicleList = NGUITools.FindInParents<Vehicle_ChooseList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Acts only when the grid's index matches the page this cell holds; anything else is
        // logged.
        if (mCellIndex == nCellIndex)
        {            
            if (m_VehicleList != null)
            {
                m_VehicleList.Loading = true;
            }

            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        m_nShowCount = 0;

        if (mCellIndex == nCellIndex)
        {
            if (m_VehicleList != null)
            {
                m_VehicleList.Loading = true;
            }

            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }        
    }

    public override void OnCellShow(int nCellIndex)
    {
        // Adopts the index the grid shows and drops the loading cover.
        mCellIndex = nCellIndex;

        if (m_VehicleList != null)
        {
            m_VehicleList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nShowCount = 0;

        if (m_VehicleControl != null)
        {
            // Lets the window drop its reference before the cells are released.
            m_VehicleControl.DestorySearch(this);
        }

        HideAllVehicle();        
    }

    public void InitVehicles(int curPage, int totalCount, List<CItemBase> vehicleList)
    {
        if (m_VehicleList != null)
        {
            m_VehicleList.Loading = false;
        }

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<Vehicle_ChooseItem>(m_GoVehiclePrefab, m_SimpleGrid, m_VectShifting);
        }

        HideAllVehicle();  

        //显示        
        m_nShowCount = m_nVehicleCount > vehicleList.Count ? vehicleList.Count : m_nVehicleCount;
        for (int i = 0; i < m_nShowCount; ++i)
        {
            Vehicle_ChooseItem cell = m_ItemCache.OccupyItem();
            if (cell != null)
            {   
                // This page's transform becomes the radio root, so only one cell per page stays
                // checked.
                cell.UpdateVehicle(vehicleList[i], transform, m_VehicleControl);
            }
        }

        //同步数据
        mCellIndex = curPage;
        // Ceiling division. For example, 20 items at 9 per page gives 3 pages, 18 gives 2, and 0
        // gives 0.
        int pageCount = totalCount % m_nVehicleCount == 0 ? totalCount / m_nVehicleCount : totalCount / m_nVehicleCount + 1;
        
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, pageCount);
        }
    }

    #endregion   

    #region Special Private

    void Awake()
    {
        if (m_nVehicleCount < 1)
        {
            m_nVehicleCount = 1;
        }
    }

    void OnDestory()
    {
        if (m_VehicleControl != null)
        {
            m_VehicleControl.DestorySearch(this);
        }
    }

    #endregion

    #region Private

    /// <summary>
    /// Without a parent window, no request is sent and the loading cover stays up.
    /// </summary>
    void RequestInit()
    {
        if (m_VehicleControl != null)
        {
            m_VehicleControl.RequestSearch(this);
        }
    }

    void HideAllVehicle()
    {
        if(m_ItemCache!=null)
        {
            m_ItemCache.ResetCache();
        }
    }

    #endregion
}
