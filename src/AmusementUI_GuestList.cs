/*
 * Feeds the amusement room's guests into a draggable grid. The grid receives the control and the
 * drag panel once, in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network.Amusement;

/// <summary>
/// The guests of the amusement room, one cell each (AmusementUI_GuestItem).
/// </summary>
public class AmusementUI_GuestList : MonoBehaviour
{
	[SerializeField]
	private AmusementUI_Control m_Control;
	[SerializeField]
	private UIDraggablePanel m_DragPanel;
	[SerializeField]
	private UIDraggableGrid m_GuestGrid;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	void Awake()
	{
		m_GuestGrid.InitOffset(m_Shifting);
		m_GuestGrid.AttachData(m_Control);
		m_GuestGrid.AttachData(m_DragPanel);
	}

	public void InitGuestList()
	{
		// The grid is cleared, refreshed and the panel reset before adding, so old guests
		// disappear and the view returns to the start. The final RefreshGrid shows the new data.
		m_GuestGrid.ClearData();
		m_GuestGrid.RefreshGrid();
		m_DragPanel.ResetPosition();

		List<AmusementPlayer> list = AmusementData.m_GuestList;
		for (int i = 0; i < list.Count; i++)
		{
			m_GuestGrid.AddData(list[i]);
		}

		m_GuestGrid.RefreshGrid();
	}
}
