/*
 * Fills the audience grid from RoomData.AudienceList. Awake attaches the control and then the drag
 * panel, the order each row reads them in OnCellCreate. InitGuestList empties the grid, resets the
 * scroll position, adds each audience entry that has a RoomPlayer, and then refreshes the grid.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Live room guest player
/// </summary>
public class LiveRoomUI_GuestList : MonoBehaviour
{
    [SerializeField]
    private LiveRoomUI_Ctrl  m_Control;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UIDraggableGrid m_GuestGrid;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    private void Awake()
    {
        m_GuestGrid.InitOffset(m_Shifting);
        m_GuestGrid.AttachData(m_Control);
        //Set the data
        m_GuestGrid.AttachData(m_DragPanel);
    }

    public void InitGuestList()
    {
        m_GuestGrid.ClearData();
        m_GuestGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
        List<RoomPlayerData> pList = RoomData.AudienceList;
        for (int i = 0; i < pList.Count; ++i)
        {
            RoomPlayerData pData = pList[i];
			// Entries without a RoomPlayer are skipped, so they take no row.
			if (null != pData.mRoomPlayer)
            {
                m_GuestGrid.AddData(pData.mRoomPlayer);
            }
        }

        //Refresh the Grid
        m_GuestGrid.RefreshGrid();
    }
}
