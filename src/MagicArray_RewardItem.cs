/*
 * Represents a pooled entry in the reward list. It shows one reward item's icon and turns a
 * highlight effect on for special rewards and off otherwise. When the cache hides the entry, the
 * icon is hidden.
 */
using UnityEngine;
using LoveDance.Client.Network.MagicArray;

public class MagicArray_RewardItem : DragpanelItem
{
    [SerializeField]
    GlobUI_GoodsItem m_RewardItem;
    [SerializeField]
    GameObject m_GoEffect;

    public override void OnHideItem()
    {
        ClearRewardItem();
    }

    public void InitRewardItem(MagicArrayRewardInfo reward)
    {
        // A null reward leaves the entry unchanged.
        if (reward != null)
        {
            m_RewardItem.gameObject.SetActive(true);
            m_RewardItem.InitGlobItem(reward.m_RewardItem.m_nItemID, reward.m_RewardItem.m_nCount, reward.m_RewardItem.m_nMatune);
            if (reward.m_bIsSpecial)
            {
                m_GoEffect.SetActive(true);
            }
            else
            {
                m_GoEffect.SetActive(false);
            }
        }
    }

    void ClearRewardItem()
    {
        m_RewardItem.gameObject.SetActive(false);
    }
}
