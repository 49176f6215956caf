/*
 * Builds the item-exchange panel. It first reads how many of the activity's item the main player
 * holds, then adds one stage per reward target and closes with EndStages.
 */
using System.Collections.Generic;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.Item;

/// <summary>
/// Item exchange: a stage per count of the activity's item ("ItemReward_Stage"), takeable while the
/// player holds that many.
/// </summary>
public class ActivityUI_ItemRewardControl : ActivityUI_StagePanel
{
    public void InitItemReward(bool isFirst)
    {
        ItemRewardActivityInfo info = AllActivityData.m_ItemRewardInfo;
        SetTexts(info.m_strTitle, info.m_strContent, info.m_nStartTime, info.m_nEndTime);
        // held stays 0 when there is no main player or the item is not in the bag. Every stage
        // then shows as not reachable.
        int held = 0;
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            CItemBase item = mainPlayer.RoleItem.GetItemByType(info.m_ItemType);
            if (item != null)
            {
                held = item.Count;
            }
        }
        for (int i = 0; i < info.m_ListRewardInfo.Count; i++)
        {
            // Copied per iteration so each delegate sends its own list index.
            byte level = (byte)i;
            int target = info.m_ListRewardInfo[i].m_nTarget;
            AddStage(SystemTips.GetTipsContent("ItemReward_Stage", new string[] { string.Empty, target.ToString() }),
                new List<RewardItemElem>(), 0, 0, held >= target, false,
                delegate() { m_Control.RequestGetItemReward(level); });
        }
        EndStages(isFirst);
    }
}
