/*
 * Shows one first-recharge reward cell by passing the item ID, count and m_nMatune value to its
 * goods widget.
 */
using UnityEngine;
using LoveDance.Client.Network;

public class FirstReChargeUI_Item : DragpanelItem
{
    [SerializeField]
    private GlobUI_GoodsItem m_RewardItem;

    public void InitRewardItem(RewardItemElem rewardInfo)
    {
        m_RewardItem.InitGlobItem(rewardInfo.m_nItemID, rewardInfo.m_nCount, rewardInfo.m_nMatune);
    }
}
