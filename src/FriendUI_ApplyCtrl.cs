/*
 * Shows a friend application window for one role and, when the player sends it, passes that role's
 * id to the server as a friend application. OnShowWnd must run first: it takes the
 * FriendUIApplyData from the window data, and OnClickSend sends only if that data was found. The
 * window closes either way.
 */
using UnityEngine;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Friend;

/// <summary>
/// The friend application (UIFlag.UI_Friend_Apply): the role asked, OnClickSend sends the application.
/// </summary>
public class FriendUI_ApplyCtrl : UIWnd
{
    [SerializeField]
    private UILabel m_LabelName = null;

    private FriendUIApplyData m_Data = null;

    public override void OnShowWnd(WndData wndData)
    {
        m_Data = wndData != null ? wndData.ExData as FriendUIApplyData : null;
        m_LabelName.text = m_Data != null ? m_Data.m_strRoleName : string.Empty;
        base.OnShowWnd(wndData);
    }

    void OnClickSend()
    {
        if (m_Data != null)
        {
            GameMsg_C2S_SendFriendApply msg = new GameMsg_C2S_SendFriendApply();
            msg.m_nRoleID = m_Data.m_nRoleId;
            NetworkMgr.SendMsg(msg);
        }
        UIMgr.HideUI(UIID);
    }

    void OnClickClose()
    {
        UIMgr.HideUI(UIID);
    }
}
