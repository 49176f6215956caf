/*
 * Builds the cumulative-spending panel. Unlike the other stage panels, each stage carries its own
 * items, money and bound coins, and the level sent is the entry's m_nIndex.
 */
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Network.Activity;

/// <summary>
/// Cumulative spending: a stage per amount spent ("SpendReward_Stage"), takeable once the player's
/// total reaches it.
/// </summary>
public class ActivityUI_SpendRewardControl : ActivityUI_StagePanel
{
    public void InitSpendReward(bool isFirst)
    {
        SpendRewardActivityInfo info = AllActivityData.m_SpendRewardInfo;
        SetTexts(info.m_strTitle, info.m_strContent, info.m_nStartTime, info.m_nEndTime);
        foreach (SpendRewardInfo stage in info.m_ListSpendInfo)
        {
            byte level = stage.m_nIndex;
            // A stage is takeable once the spending total reaches its target, for example 500
            // spent against a target of 300. The already-taken flag comes from the entry.
            AddStage(SystemTips.GetTipsContent("SpendReward_Stage", new string[] { string.Empty, stage.m_nTarget.ToString() }),
                stage.m_listItem, stage.m_nMoney, stage.m_nBindMCoin, info.m_nSpendGrandTotal >= stage.m_nTarget, stage.m_bAlreadyGet,
                delegate() { m_Control.RequestGetSpendReward(level); });
        }
        EndStages(isFirst);
    }
}
