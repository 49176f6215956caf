using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Couple;
using UnityEngine;

/// <summary>
/// Ending the player's couple (UIFlag.UI_Couple_Separate): the partner is named, and the request goes
/// when the player agrees; both roles then get the separation notice.
/// </summary>
public class CoupleUI_SeparateControl : UIWnd
{
    [SerializeField]
    private UILabel m_LabelTitle;

    public override void OnShowWnd(WndData wndData)
    {
        if (CoupleData.m_MyCoupleInfo != null)
        {
            m_LabelTitle.text = SystemTips.GetTipsContent("Couple_SeparateTitle", new string[] { string.Empty, CoupleData.m_MyCoupleInfo.m_CoupleName });
        }
        base.OnShowWnd(wndData);
    }

    void OnClickOKBtn()
    {
        if (CoupleData.m_HasCouple)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_SeparateCouple());
        }
        UIMgr.HideUI(UIID);
    }

    void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }
}
