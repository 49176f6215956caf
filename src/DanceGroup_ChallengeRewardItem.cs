/*
 * Shows one reward as a goods item inside a pooled drag-panel list. InitRewardItem fills and shows
 * the goods view, and OnHideItem hides it again after running the base hide.
 */
using UnityEngine;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.DanceGroupChallenge;

///////////////////////////////////////////////////////////////////////////////
//舞团挑战奖励Item
///////////////////////////////////////////////////////////////////////////////
public class DanceGroup_ChallengeRewardItem : DragpanelItem
{
    //--------------------------------------------
    [SerializeField] private GlobUI_GoodsItem m_Item;
    //--------------------------------------------
    public override void OnHideItem()
    {
        base.OnHideItem();
        ClearRewardItem();
    }
    //--------------------------------------------
    //初始化物品
    public void InitRewardItem(LoveDance.Client.Network.RewardItemElem rewardItem)
    {
        // A zero item ID leaves the goods view in whatever state it had; only positive IDs
        // activate and fill it.
        if (rewardItem.m_nItemID > 0)
        {
            m_Item.gameObject.SetActive(true);
            m_Item.InitGlobItem(rewardItem.m_nItemID, rewardItem.m_nCount, rewardItem.m_nMatune);
        }
    }
    //清除物品
    private void ClearRewardItem()
    {
        m_Item.gameObject.SetActive(false);
    }
}
