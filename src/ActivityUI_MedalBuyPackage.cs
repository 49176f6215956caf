using System.Collections.Generic;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.Item;

/// <summary>
/// Buy items for a medal: a stage per count to buy, "bought/count", takeable once bought.
/// </summary>
public class ActivityUI_MedalBuyPackage : ActivityUI_StagePanel
{
    public void InitMedalBuyPackage()
    {
        BuyItemGotMedalActivityInfo info = AllActivityData.m_MedalBuyItemActivitiInfo;
        SetTexts(info.m_strTitle, info.m_strContent, 0, 0);
        List<BuyItemGotMedalRewardData> stages = info.m_listReward;
        for (int i = 0; i < stages.Count; i++)
        {
            byte index = (byte)i;
            AddStage(stages[i].m_nCurrentCount + "/" + stages[i].m_nItemCount, new List<RewardItemElem>(), 0, 0,
                stages[i].m_nCurrentCount >= stages[i].m_nItemCount, stages[i].m_bHasReceived,
                delegate() { m_Control.RequestBuyItemGotMedalReward(index); });
        }
        EndStages(true);
    }
}
