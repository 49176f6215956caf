/*
 * On show, reads the applicant from WndData.ExData. Each button sends its answer with the
 * applicant's role id and then hides the window.
 */
using UnityEngine;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Friend;

/// <summary>
/// A friend application received (UIFlag.UI_Friend_Accept, from the message box): who asks;
/// OnClickAccept or OnClickRefuse answers it.
/// </summary>
public class FriendUI_AcceptCtrl : UIWnd
{
    [SerializeField]
    private UILabel m_LabelName = null;

    private FriendUIAcceptData m_Data = null;

    public override void OnShowWnd(WndData wndData)
    {
        // Missing data or data of another type gives null: the name stays blank and the buttons
        // only close.
        m_Data = wndData != null ? wndData.ExData as FriendUIAcceptData : null;
        m_LabelName.text = m_Data != null ? FriendData.GetFriendDisplayName(m_Data.m_nRoleId, m_Data.m_strRoleName) : string.Empty;
        base.OnShowWnd(wndData);
    }

    void OnClickAccept()
    {
        if (m_Data != null)
        {
            GameMsg_C2S_AcceptApplication msg = new GameMsg_C2S_AcceptApplication();
            msg.m_nRoleID = m_Data.m_nRoleId;
            NetworkMgr.SendMsg(msg);
        }
        // The window hides even when no answer was sent.
        UIMgr.HideUI(UIID);
    }

    void OnClickRefuse()
    {
        if (m_Data != null)
        {
            GameMsg_C2S_RefuseApplication msg = new GameMsg_C2S_RefuseApplication();
            msg.m_nRoleID = m_Data.m_nRoleId;
            NetworkMgr.SendMsg(msg);
        }
        UIMgr.HideUI(UIID);
    }
}
