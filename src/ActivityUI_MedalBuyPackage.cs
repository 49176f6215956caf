/*
 * Fills the medal-buy panel from AllActivityData.m_MedalBuyItemActivitiInfo. It also handles the
 * server's success message by showing a tip and rebuilding the stages. Start registers that
 * handler through m_Control's network observer, so m_Control must already be set when Start runs.
 */
using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.Item;

/// <summary>
/// Buy items for a medal: a stage per count to buy, "bought/count", takeable once bought; a stage taken
/// ("MedalBuy_GetSuc") shows the panel again.
/// </summary>
public class ActivityUI_MedalBuyPackage : ActivityUI_StagePanel
{
    void Start()
    {
        m_Control.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc, OnGetMedalSuc);
    }

    public void InitMedalBuyPackage()
    {
        BuyItemGotMedalActivityInfo info = AllActivityData.m_MedalBuyItemActivitiInfo;
        SetTexts(info.m_strTitle, info.m_strContent, info.m_nOpenTime, info.m_nCloseTime);
        List<BuyItemGotMedalRewardData> stages = info.m_listReward;
        for (int i = 0; i < stages.Count; i++)
        {
            byte index = (byte)i;
            // The label reads bought over required, such as "3/5". At 3 of 5 the stage is not
            // takeable; at 5 of 5 it is.
            AddStage(stages[i].m_nCurrentCount + "/" + stages[i].m_nItemCount, new List<RewardItemElem>(), 0, 0,
                stages[i].m_nCurrentCount >= stages[i].m_nItemCount, stages[i].m_bHasReceived,
                delegate() { m_Control.RequestBuyItemGotMedalReward(index); });
        }
        // Always passes true to EndStages, while the charge and item panels pass the caller's
        // flag.
        EndStages(true);
    }

    private void OnGetMedalSuc(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("MedalBuy_GetSuc"));
        // Rebuilds every stage from the activity data as it stands when the success message
        // arrives.
        InitMedalBuyPackage();
    }
}
