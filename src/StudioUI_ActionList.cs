/*
 * Fills a draggable grid with one entry per group action of the chosen studio theme. Awake gives
 * the grid its offset and attaches the interior controller and the panel to it. Each call to
 * InitActionList then clears the grid, refreshes it and resets the panel before adding new
 * entries.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Studio;
using System.Collections.Generic;
using UnityEngine;

//页面API
public class StudioUI_ActionList : MonoBehaviour
{
    [SerializeField]
    private StudioUI_InteriorCtrl m_StudioUIInteriorCtrl = null;
    [SerializeField]
    private UIDraggableGrid m_ItemGrid = null;
    [SerializeField]
    private UIDraggablePanel m_DraggablePanel = null;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;
    private void Awake()
    {
        m_ItemGrid.InitOffset(m_Shifting);
        m_ItemGrid.AttachData(m_StudioUIInteriorCtrl); //添加event Handler依赖
        m_ItemGrid.AttachData(m_DraggablePanel);
    }

    /// <summary>
    /// Rebuilds the list from scratch on each call, so calling it again for another theme replaces
    /// the old entries rather than appending to them.
    /// </summary>
    public void InitActionList(StudioType type)
    {
        List<CStudioGroupActionInfo> groupActionList = StudioInfoMgr.GetThemeGroupActionList(type);
        m_ItemGrid.ClearData();     //初始化前先清空
        m_ItemGrid.RefreshGrid();   //第一次收到数据后强制刷新, 防止位置不更新(此时UIGrid的size是0, 使得相邻两组GameObject重叠在一起, 重叠就不会触发位置更新了...)
        m_DraggablePanel.ResetPosition(); //重置位置
        for (int i = 0; i < groupActionList.Count; i++)
        {
            StudioActionItem itemData = new StudioActionItem();
            // IDs follow list order starting at 1, so the third group action gets ID 3.
            itemData.ID = i + 1;
            itemData.StudioGroupActionInfo = groupActionList[i];
            m_ItemGrid.AddData(itemData);
        }
        // A second refresh lays out the entries added in the loop; the earlier refresh ran on an
        // empty grid.
        m_ItemGrid.RefreshGrid();
    }
}

public class StudioActionItem
{
    public int ID;
    public CStudioGroupActionInfo StudioGroupActionInfo;
}
