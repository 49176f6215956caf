using UnityEngine;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Network.Activity;

/// <summary>
/// An own-product activity: its text and rewards, and a recharge button where the server asks
/// for one.
/// </summary>
public class ActivityUI_ProprietaryControl : ActivityUI_StagePanel
{
    [SerializeField]
    private GameObject m_BtnRecharge;

    public void InitActivityInfo()
    {
        ProprietaryActivityInfo info = AllActivityData.m_ProprietaryInfo;
        SetTexts(info.m_Title, info.m_Content, 0, 0);
        AddStage(string.Empty, info.m_Rewards, (int)info.m_nMoney, 0, false, false, null);
        EndStages(true);
        m_BtnRecharge.SetActive(info.m_bIsCharge);
    }

    private void OnClickRecharge()
    {
        MainLogic.RequestRecharge();
    }
}
