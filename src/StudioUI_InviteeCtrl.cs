using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Studio;
using UnityEngine;

/// <summary>
/// An invitation into a studio (UIFlag.UI_Studio_Invitee, with its StudioInviteeData): who invites; the
/// answer goes to the server, which brings the player in on a yes.
/// </summary>
public class StudioUI_InviteeCtrl : UIWnd
{
    [SerializeField]
    private UILabel m_LabelInfo;

    private StudioInviteeData m_Invite;

    public override void OnShowWnd(WndData wndData)
    {
        m_Invite = wndData != null ? wndData.ExData as StudioInviteeData : null;
        if (m_Invite != null)
        {
            m_LabelInfo.text = SystemTips.GetTipsContent("Studio_InviteeNotice", new string[] { string.Empty, m_Invite.InviterName });
        }
        base.OnShowWnd(wndData);
    }

    void OnClickAcceptBtn()
    {
        Answer(true);
    }

    void OnClickRefuseBtn()
    {
        Answer(false);
    }

    private void Answer(bool accept)
    {
        if (m_Invite != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_InviteeStudioResponse() { m_bAccept = accept, m_nRoomID = m_Invite.RoomID });
        }
        UIMgr.HideUI(UIID);
    }
}
