/*
 * Recharge reward rule window: shows the rule list passed in WndData.ExData and shows the recharge
 * button only when recharge is enabled. Recharging also closes the first-recharge window.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Data.Setting;

public class ReChargeUI_Ctrl : UIWnd
{
    [SerializeField]
    private ReChargeRewardUI_RuleItemList m_RewardRuleList;
    [SerializeField]
    private GameObject m_RechargeBtn;

    public override void OnShowWnd(WndData wndData)
    {
        // ExData that is not a rule list becomes null, which leaves the rule grid empty.
        List<LoveDance.Client.Logic.Charge.ChargeRuleInfo> ruleList = wndData.ExData as List<LoveDance.Client.Logic.Charge.ChargeRuleInfo>;
        m_RewardRuleList.InitRewardRuleList(ruleList);
        if (m_RechargeBtn != null)
        {
            m_RechargeBtn.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge());
        }

        base.OnShowWnd(wndData);
    }

    void OnCloseRewardRuleClickEvent()
    {
        UIMgr.HideUI(UIID);
    }

    void OnRechargeClickEvent()
    {
        MainLogic.RequestRecharge();
        // Also hides the first-recharge window, which opens this one from its detail button.
        UIMgr.HideUI(new UIFlag[2] { UIID, UIFlag.UI_FirstRecharge });
    }
}
