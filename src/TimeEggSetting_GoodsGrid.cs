/*
 * Fills a draggable grid with the gift goods offered for the time egg. Awake sets the grid offset,
 * then attaches the gift controller followed by the drag panel, and cells read them back by index
 * 0 and 1 when created.
 */
using LoveDance.Client.Network.Mall;
using System.Collections.Generic;
using UnityEngine;

public class TimeEggSetting_GoodsGrid : MonoBehaviour
{
    [SerializeField]
    private TimeEggSettingGift_Ctrl m_GiftCtrl;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UIDraggableGrid m_DragGrid;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    private void Awake()
    {
        m_DragGrid.InitOffset(m_Shifting);
        m_DragGrid.AttachData(m_GiftCtrl);
        m_DragGrid.AttachData(m_DragPanel);
    }

    public void InitGoods(List<MallGood> giftList)
    {
        // Clears the cells, refreshes and scrolls back to the start before adding the goods, then
        // refreshes again to build the cells. An empty list leaves an empty grid.
        m_DragGrid.ClearData();
        m_DragGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
        for (int i = 0; i < giftList.Count; i++)
        {
            m_DragGrid.AddData(giftList[i]);
        }

        m_DragGrid.RefreshGrid();
    }

    public void RefreshState()
    {
        // Redraws the existing cells, which makes each cell re-check whether it is the chosen
        // gift.
        m_DragGrid.RefreshGrid();
    }

}
