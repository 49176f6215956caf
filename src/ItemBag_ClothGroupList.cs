/*
 * Fills the outfit-group grid from ClothGroupData.m_listClothGroup. Awake attaches the control and
 * the drag panel in the order the rows read them, InitClothGroupList rebuilds the rows from
 * scratch, and RefreshClothGroupList redraws the existing rows without adding new ones.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Logic.ClothGroup;

public class ItemBag_ClothGroupList : MonoBehaviour
{
    [SerializeField] private ItemBag_ClothGroup m_Control;

    [SerializeField] private UIDraggablePanel m_DragPanel;

    [SerializeField] private UIDraggableGrid m_DragGrid;

    [SerializeField] private Vector3 m_Shifting = Vector3.zero;

    void Awake()
    {
        m_DragGrid.InitOffset(m_Shifting);

        // The attach order, control first and then panel, is the index order that
        // ItemBag_ClothGroupItem.OnCellCreate expects.
        m_DragGrid.AttachData(m_Control);
        m_DragGrid.AttachData(m_DragPanel);
    }

    public void InitClothGroupList()
    {
        // Clearing and refreshing before adding empties the old rows, and the scroll is reset to
        // its start.
        m_DragGrid.ClearData();
        m_DragGrid.RefreshGrid();
        
        m_DragPanel.ResetPosition();

        List<ClothGroupInfo> listClothGroup = ClothGroupData.m_listClothGroup;

        for (int i = 0; i < listClothGroup.Count; i++)
        {
            m_DragGrid.AddData(listClothGroup[i]);
        }

        // A second refresh draws the rows for the data just added.
        m_DragGrid.RefreshGrid();
    }

    public void RefreshClothGroupList()
    {
        m_DragGrid.RefreshGrid();
    }
}
