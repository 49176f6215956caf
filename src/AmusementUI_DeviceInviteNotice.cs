using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Amusement;
using UnityEngine;

/// <summary>
/// An invitation onto another guest's device (UIFlag.UI_AmusementInviteDevice, with the invitation's
/// AmusementActionParam_GetRequest): the answer goes back as a response action; on a yes the player
/// takes the device beside the inviter.
/// </summary>
public class AmusementUI_DeviceInviteNotice : UIWnd
{
    [SerializeField]
    private UILabel m_LabelInfo;

    private AmusementActionParam_GetRequest m_Request;

    public override void OnShowWnd(WndData wndData)
    {
        m_Request = wndData != null ? wndData.ExData as AmusementActionParam_GetRequest : null;
        if (m_Request != null)
        {
            m_LabelInfo.text = SystemTips.GetTipsContent("Amusement_InviteDeviceNotice", new string[] { string.Empty, m_Request.m_RoleName });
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
        if (m_Request != null)
        {
            AmusementActionParam_Response param = new AmusementActionParam_Response();
            param.m_Accept = accept;
            param.m_RoleID = m_Request.m_RoleID;
            param.m_ItemIndex = m_Request.m_ItemIndex;
            NetworkMgr.SendMsg(new GameMsg_C2S_DoAmusementAction() { m_ActionType = param.ActionType, m_Param = param });
        }
        UIMgr.HideUI(UIID);
    }
}
