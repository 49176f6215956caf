/*
 * Fills the recharge rule grid with one pooled ReChargeRewardUI_RuleItem per non-null
 * ChargeRuleInfo, numbering rows by list position.
 */
using System;
using System.Collections.Generic;
using LoveDance.Client.Logic.Charge;
using UnityEngine;

public class ReChargeRewardUI_RuleItemList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_RuleItemPrefab;
    [SerializeField]
    private UISimpleGrid m_SimpleGride;

    private DragpanelItemCache<ReChargeRewardUI_RuleItem> m_ItemCache;

    public void InitRewardRuleList(List<ChargeRuleInfo> list)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<ReChargeRewardUI_RuleItem>(m_RuleItemPrefab, m_SimpleGride);
        }
        m_ItemCache.ResetCache();
        // A null list leaves the grid empty after the reset.
        if (list != null)
        {
            for (int i = 0, listCount = list.Count; i < listCount; i++)
            {
                ChargeRuleInfo rule = list[i];
                if (rule != null)
                {
                    ReChargeRewardUI_RuleItem item = m_ItemCache.OccupyItem();
                    if (item != null)
                    {
                        // The list index is passed rather than a count of shown rows, so a skipped
                        // null rule leaves a gap in the numbering.
                        item.InitRewardRuleItem(i, rule.m_nChargeRangeLower, rule.m_nChargeRangeUpper, rule.m_nChargeMcoinRatio, rule.m_nChargeMcoinQuota, rule.m_nChargeMoneyRatio, rule.m_nChargeMoneyQuota);
                    }
                    else
                    {
                        Debug.LogWarning("Init Reward rule list waring,ReChargeRewardUI_RuleItem can not be null,Index=" + i);
                    }
                }
                else
                {
                    Debug.LogError("Charge reward rule info is null.");
                }
            }
        }
    }
}
