/*
 * Renders one guest cell in the draggable guest grid. The grid calls OnCellCreate once with
 * attached data, OnCellAdd when the cell is added, and OnCellShow with a WeddingRoomPlayer to
 * refresh it. The cell caches the last shown id, type and name so that it redraws only when one of
 * them changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LoveDance.Client.Network.Wedding;

public class WeddingRoomUI_GuestItem : MonoBehaviour
{
	[SerializeField]
	private UILabel m_Guest;
	[SerializeField]
	private UISprite m_GuestIcon;
    [SerializeField]
    private UIButtonMessage m_Button;
	[SerializeField]
	private UIDragPanelContents m_DragContent;
	private WeddingRoomUI_Control m_Control;

	public WeddingRoomPlayer m_GuestInfo;
	private uint m_GuestId;
	private byte m_GuestType;
	private string m_GuestRoleName = string.Empty;

	void SetGuestItem( WeddingRoomPlayer info )
	{
		m_Guest.text = info.m_RoleName;
		// Types 1 to 5 map to a sprite named qinglv_ plus the type, so type 3 gives qinglv_3; any
		// other type hides the icon.
		if ( info.m_PlayerType > 0 && info.m_PlayerType < 6)
		{
			m_GuestIcon.gameObject.SetActive(true);
			m_GuestIcon.spriteName = "qinglv_" + info.m_PlayerType;
		}
		else
		{
			m_GuestIcon.gameObject.SetActive(false);
		}

		m_GuestId = info.m_RoleId;
		m_GuestType = info.m_PlayerType;
		m_GuestInfo = info;
		m_GuestRoleName = info.m_RoleName;
	}

	void OnCellCreate( List<object> attachData )
	{
		// Index 0 must be the control and index 1 the draggable panel, matching the AttachData
		// order in WeddingRoomUI_GuestList.Awake. Button clicks go to the control's object.
		m_Control = ( WeddingRoomUI_Control )attachData[0];
		m_Button.target = m_Control.gameObject;
		UIDraggablePanel panel = (UIDraggablePanel)attachData[1];
		m_DragContent.draggablePanel = panel;
	}

	void OnCellAdd()
	{
		GlobalFunc.SetFont(gameObject);
	}

	void OnCellShow( object refreshData )
	{
		WeddingRoomPlayer info = ( WeddingRoomPlayer )refreshData;
		if( info != null )
		{
			if( m_GuestInfo == null || m_GuestInfo != info || m_GuestId != info.m_RoleId || m_GuestType != info.m_PlayerType || !m_GuestRoleName.Equals(info.m_RoleName) )
			{
				SetGuestItem( info );
			}
		}
	}
}
