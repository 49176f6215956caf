using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network.Amusement;

/// <summary>
/// List cell for one guest of the amusement room: its name, and a mark for the host. The grid
/// drives it through OnCellCreate (the control, then the draggable panel), OnCellAdd, OnCellShow.
/// </summary>
public class AmusementUI_GuestItem : MonoBehaviour
{
	[SerializeField]
	private UILabel m_Guest;
	[SerializeField]
	private UISprite m_HostIcon;
	[SerializeField]
	private UIButtonMessage m_Button;
	[SerializeField]
	private UIDragPanelContents m_DragContent;

	public AmusementPlayer m_GuestInfo;
	public uint m_GuestId;

	void OnCellCreate(List<object> attachData)
	{
		AmusementUI_Control control = (AmusementUI_Control)attachData[0];
		m_Button.target = control.gameObject;
		m_DragContent.draggablePanel = (UIDraggablePanel)attachData[1];
	}

	void OnCellAdd()
	{
		GlobalFunc.SetFont(gameObject);
	}

	void OnCellShow(object refreshData)
	{
		AmusementPlayer info = (AmusementPlayer)refreshData;
		if (info != null)
		{
			m_GuestInfo = info;
			m_GuestId = info.m_RoleId;
			m_Guest.text = info.m_RoleName;
			m_HostIcon.gameObject.SetActive(info.m_IsHost);
		}
	}
}
