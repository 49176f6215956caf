/*
 * Builds the spend-for-medal panel. It sets texts from the activity's open and close times, adds
 * one stage per reward entry checked against the cumulative amount, then calls EndStages(true).
 */
using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;

/// <summary>
/// Spend for medals: a stage per amount spent ("SpendReward_MySpendOnlyM"), takeable once the
/// player's spending reaches it.
/// </summary>
public class ActivityUI_MedalUseMoney : ActivityUI_StagePanel
{
    public void InitMedalUseMoney()
    {
        CumulativeSpendForMedalActivityInfo info = AllActivityData.m_MedalSpendActivitiInfo;
        SetTexts(info.m_strTitle, info.m_strContent, info.m_nOpenTime, info.m_nCloseTime);
        foreach (CumulativeSpendForMedalRewardData stage in info.m_listReward)
        {
            // The level sent is the entry's own m_nLevel, not its position in the list.
            byte level = stage.m_nLevel;
            // The tips fill gets null as its first argument, where the other panels pass an empty
            // string.
            AddStage(SystemTips.GetTipsContent("SpendReward_MySpendOnlyM", new string[] { null, stage.m_nRequiredNum.ToString() }),
                new List<RewardItemElem>(), 0, 0, info.m_nCumulativeAmount >= stage.m_nRequiredNum, stage.m_bHasReceived,
                delegate() { m_Control.RequestGetSpendForMedalReward(level); });
        }
        EndStages(true);
    }
}
