/*
 * Builds the recharge panel from AllActivityData.m_ChargeRewardInfo through the shared stage-panel
 * calls. It sets the texts first, adds one stage per reward entry, then closes with EndStages and
 * the caller's flag.
 */
using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;

/// <summary>
/// Cumulative recharge: a stage per recharge total ("ChargeReward_Stage"), takeable once the
/// player's total reaches it.
/// </summary>
public class ActivityUI_ChargeRewardControl : ActivityUI_StagePanel
{
    public void InitChargeReward(bool isFirst)
    {
        ChargeRewardActivityInfo info = AllActivityData.m_ChargeRewardInfo;
        SetTexts(info.m_strTitle, info.m_strContent, info.m_nStartTime, info.m_nEndTime);
        for (int i = 0; i < info.m_ListRewardInfo.Count; i++)
        {
            // The stage's position in the list, narrowed to a byte, is the level sent when the
            // stage is taken. A fresh local in each iteration gives each delegate its own level.
            byte level = (byte)i;
            int target = info.m_ListRewardInfo[i].m_nTarget;
            // Stages here carry no items and no money; the tips text takes the target as its
            // second argument.
            AddStage(SystemTips.GetTipsContent("ChargeReward_Stage", new string[] { string.Empty, target.ToString() }),
                new List<RewardItemElem>(), 0, 0, info.m_nChargeGrandTotal >= target, info.m_ListRewardInfo[i].m_bAlreadyGet,
                delegate() { m_Control.RequestGetChargeReward(level); });
        }
        EndStages(isFirst);
    }
}
