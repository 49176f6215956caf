/*
 * Shows one audience member in the scrolling guest list, with the name coloured by VIP level, and
 * passes clicks on the row to LiveRoomUI_Ctrl. OnCellCreate takes the control and the drag panel,
 * and OnCellShow binds the row to a RoomPlayer.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.VIP;
using UnityEngine;

/// <summary>
/// Live room guest item
/// </summary>
public class LiveRoomUI_GuestItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Guest;
    [SerializeField]
    private UIButtonMessage m_Button;
    [SerializeField]
    private UIDragPanelContents m_DragContent;
    private LiveRoomUI_Ctrl     m_Control;
    public  RoomPlayer          m_GuestInfo;
    private uint                m_GuestId;

    private void SetGuestItem(RoomPlayer info)
    {
        m_GuestInfo = info;
        SetVIPColor(info.IsVIP, info.VIPLevel);
        m_Guest.text = info.RoleName;
        m_GuestId = info.RoleID;
    }

    private void OnCellCreate(List<object> attachData)
    {
        // attachData[0] must be the control and attachData[1] the drag panel, matching the
        // AttachData order in LiveRoomUI_GuestList.Awake. The button is pointed at this row so
        // that its message reaches this object.
        m_Control = (LiveRoomUI_Ctrl)attachData[0];
        m_Button.target = gameObject;
        //Get the data 
        UIDraggablePanel drag = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = drag;
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    private void OnCellShow(object refreshData)
    {
        RoomPlayer player = (RoomPlayer)refreshData;
        if (player != null)
        {
            // Rebinds only when the object or the role ID differs, which skips the work when the
            // same player is shown again.
            if(m_GuestInfo == null || m_GuestInfo != player || m_GuestId != player.RoleID)
               SetGuestItem(player);
        }
    }

    private void OnClickGuestItem()
    {
        if (m_Control != null)
        {
            m_Control.OnClickGuestItem(this);
        }
    }

    private void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
    {
        // Non-VIP players and VIP level 0 both pass level 0, with opaque black as the fallback
        // colour.
        ushort vipLevel = 0;
        if (bIsVIP && nVIPLevel > 0)
        {
            vipLevel = (ushort)nVIPLevel;
        }
        m_Guest.color = VIPData.GetVIPNameColor(vipLevel, new Color(0f, 0f, 0f, 1f));
    }
}
