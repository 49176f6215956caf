/*
 * Fills the guest grid from MyWeddingRoomData.m_GuestList. Awake attaches the control and drag
 * panel once, and the grid hands them to each cell.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network.Wedding;

public class WeddingRoomUI_GuestList : MonoBehaviour
{
	[SerializeField]
	private WeddingRoomUI_Control m_Control;

	[SerializeField]
	private UIDraggablePanel m_DragPanel;
	[SerializeField]
	private UIDraggableGrid m_GuestGrid;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	void Awake()
	{
		m_GuestGrid.InitOffset( m_Shifting );
		m_GuestGrid.AttachData(m_Control);
		m_GuestGrid.AttachData(m_DragPanel);
	}

	public void InitGuestList()
	{
		// Clears and redraws the empty grid and resets scrolling before re-adding guests; groom
		// and bride are left out.
		m_GuestGrid.ClearData();
		m_GuestGrid.RefreshGrid();
		m_DragPanel.ResetPosition();

		List<WeddingRoomPlayer> list = MyWeddingRoomData.m_GuestList;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].m_RoleId != MyWeddingRoomData.m_GroomId && list[i].m_RoleId != MyWeddingRoomData.m_BrideId)
				m_GuestGrid.AddData(list[i]);
		}

		m_GuestGrid.RefreshGrid();
	}
}
