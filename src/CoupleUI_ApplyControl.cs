using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Couple;
using UnityEngine;

/// <summary>
/// Asking a role to be the player's couple (UIFlag.UI_Couple_Apply, with the role's CoupleApplyData):
/// the request goes when the player agrees; the answer comes to the message box.
/// </summary>
public class CoupleUI_ApplyControl : UIWnd
{
    [SerializeField]
    private UILabel m_LabelTitle;

    private CoupleApplyData m_ApplyData;

    public override void OnShowWnd(WndData wndData)
    {
        m_ApplyData = wndData != null ? wndData.ExData as CoupleApplyData : null;
        if (m_ApplyData != null)
        {
            m_LabelTitle.text = SystemTips.GetTipsContent("Couple_ApplyTitle", new string[] { string.Empty, m_ApplyData.m_RoleName });
        }
        base.OnShowWnd(wndData);
    }

    void OnClickOKBtn()
    {
        if (m_ApplyData != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_SendCoupleApply() { m_RoleId = m_ApplyData.m_RoleId });
        }
        UIMgr.HideUI(UIID);
    }

    void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }
}
