using LoveDance.Client.Data.Amusement;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Amusement;
using UnityEngine;

/// <summary>
/// An invitation into an amusement room (UIFlag.UI_AmusementInvite, with its AmusementInviteData): who
/// invites and to which room; the answer goes to the server, which brings the player in on a yes.
/// </summary>
public class AmusementUI_InviteNotice : UIWnd
{
    [SerializeField]
    private UILabel m_LabelInfo;

    private AmusementInviteData m_Invite;

    public override void OnShowWnd(WndData wndData)
    {
        m_Invite = wndData != null ? wndData.ExData as AmusementInviteData : null;
        if (m_Invite != null)
        {
            m_LabelInfo.text = SystemTips.GetTipsContent("Amusement_InviteNotice", new string[] { string.Empty, m_Invite.m_RoleName, m_Invite.m_RoomName });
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
            NetworkMgr.SendMsg(new GameMsg_C2S_AmusementInviteResponse() { m_bAccept = accept, m_nRoomID = m_Invite.m_RoomID });
        }
        UIMgr.HideUI(UIID);
    }
}
