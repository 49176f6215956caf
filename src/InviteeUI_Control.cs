using LoveDance.Client.Common;
using LoveDance.Client.Data.Model;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.Invite;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// An invitation to a dance room (UIFlag.UI_Invitee), opened from the message box with its InviteeData: who
/// invites and the room's mode; accepting enters the room, refusing tells the server so.
/// </summary>
public class InviteeUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_LblInviter = null;
    [SerializeField]
    private UILabel m_LblMode = null;

    private InviteeData m_Data = null;

    public override void OnShowWnd(WndData wndData)
    {
        m_Data = wndData != null ? wndData.ExData as InviteeData : null;
        if (m_Data != null)
        {
            m_LblInviter.text = m_Data.InviterName;
            CModelInfo model = ModelDataMgr.GetModelByID((byte)m_Data.SongMode);
            m_LblMode.text = model != null ? model.m_strModelName : string.Empty;
        }
        base.OnShowWnd(wndData);
    }

    void Answer(bool accept)
    {
        if (m_Data != null)
        {
            GameMsg_C2S_InviteeResponse msg = new GameMsg_C2S_InviteeResponse();
            msg.m_bAccept = accept;
            msg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
            msg.m_nRoomID = m_Data.RoomID;
            NetworkMgr.SendMsg(msg);
        }
        UIMgr.HideUI(UIID);
    }

    void OnClickAcceptBtn()
    {
        Answer(true);
    }

    void OnClickRefuseBtn()
    {
        Answer(false);
    }
}
