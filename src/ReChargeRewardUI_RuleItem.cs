/*
 * Formats one recharge reward rule row: its 1-based number, the recharge amount range, and the
 * bonus bound-MB and gold rewards.
 */
using System;
using UnityEngine;
using LoveDance.Client.Data.Tips;

public class ReChargeRewardUI_RuleItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_IndexLabel;
    [SerializeField]
    private UILabel m_RangeDesLabel;
    [SerializeField]
    private UILabel m_RewardDesLabel;

    public void InitRewardRuleItem(int index, int rangeLower, int rangeUpper, int mbRatio, int mbQuota, int coinRatio, int coinQuota)
    {
        m_IndexLabel.text = (index + 1) + SystemTips.GetTipsContent("All_DunHao");
        m_RangeDesLabel.text = SystemTips.GetTipsContent("Recharge_Reward_Range");
        // An upper bound of -1 goes through a separate tip that takes only the lower bound.
        // Otherwise the range reads lower-upper, e.g. 100-500 followed by the Mcoin unit.
        if (rangeUpper == -1)
        {
            m_RangeDesLabel.text += SystemTips.GetTipsContent("Recharge_RewardRuleRange", new string[] { string.Empty, rangeLower.ToString() + SystemTips.GetTipsContent("Goods_Mcoin")});
        }
        else
        {
            m_RangeDesLabel.text += (rangeLower + "-" + rangeUpper + SystemTips.GetTipsContent("Goods_Mcoin"));
        }
        string MbindCoinStr = ParseRewardString(mbRatio, mbQuota, LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Goods_MbindCoin"));
        string CoinStr = ParseRewardString(coinRatio, coinQuota, LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Gold"));
        // The three-space separator is added only when a bound-MB part exists.
        m_RewardDesLabel.text = MbindCoinStr + (string.IsNullOrEmpty(MbindCoinStr) ? string.Empty : "   ") + CoinStr;
    }

    /// <summary>
    /// Builds "ratio% + quota", "ratio%" or "quota" depending on which values are positive, then
    /// adds the prefix tip before it and the type name after it. For ratio 10 and quota 50, the
    /// core is 10, the percent sign, then " + 50". When both are zero or negative, the result is
    /// empty and that reward part is left out.
    /// </summary>
    private string ParseRewardString(int ratio, int quota, String type)
    {
        string str = string.Empty;
        if (ratio > 0)
        {
            str += ratio + LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("All_PercentSign");
            if (quota > 0)
            {
                str += " + " + quota.ToString();
            }
        }
        else if (quota > 0)
        {
            str += quota.ToString();
        }
        if(!string.IsNullOrEmpty(str))
        {
            str = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Recharge_Reward_EWFH") + str + type;
        }
        
        return str;
    }
}
