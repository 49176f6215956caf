/*
 * Lays out newcomer quest rewards in a pooled grid. Each RewardItemAndMoney contributes one cell
 * per non-null reward item, followed by one cell for money and one for bound money when each is
 * above zero. All cells of an entry carry that entry's VIP flag. For example, an entry with two
 * items, money 100 and bind money 0 yields three cells. Null entries or items are logged and
 * skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network;

public class FresherQuestRewardItemList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private UISimpleGrid m_SelfGrid;
    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;

    public void ShowItemList(List<RewardItemAndMoney> rewardItemAndMoneys)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_SelfGrid);
        }

        m_ItemCache.ResetCache();

        for (int j = rewardItemAndMoneys.Count, k = 0; k < j; k++)
        {
            RewardItemAndMoney rewardItemAndMoney = rewardItemAndMoneys[k];
            if (rewardItemAndMoney != null)
            {
                bool isVipReward = false;
                // Reward type 1 marks every cell of this entry as a VIP reward.
                if (rewardItemAndMoney.m_nRewardType == 1)
                {
                    isVipReward = true;
                }

                List<RewardItemElem> rewardItemList = rewardItemAndMoney.m_ListRewardItems;
                for (int i = rewardItemList.Count, n = 0; n < i; n++)
                {
                    RewardItemElem rei = rewardItemList[n];
                    if (rei != null)
                    {
                        GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
                        if (item != null)
                        {
                            item.InitGlobItem(rei.m_nItemID, rei.m_nCount, rei.m_nMatune);
                            item.IsVipReward = isVipReward;
                            // Each cell is activated after it is initialised.
                            item.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        Debug.LogError("FresherQuestRewardItemList ShowItemList failed.RewardItemElem can not be null.");
                    }
                }
                // Money and bound-money cells come after the item cells, money first.
                int money = rewardItemAndMoney.m_nMoney;
                int bindMoney = rewardItemAndMoney.m_nBindMoney;
                if (money > 0)
                {
                    GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
                    if (item != null)
                    {
                        item.InitMoney(money);
                        item.IsVipReward = isVipReward;
                        item.gameObject.SetActive(true);
                    }
                }
                if (bindMoney > 0)
                {
                    GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
                    if (item != null)
                    {
                        item.InitMbindcoin(bindMoney);
                        item.IsVipReward = isVipReward;
                        item.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                Debug.LogError("FresherQuestRewardItemList ShowItemList failed.RewardItemAndMoney can not be null.");
            }
        }

        // The panel is reset once, after all cells exist, with springing off and bounds enforced.
        m_DraggablePanel.DisableSpring();
        m_DraggablePanel.RestrictWithinBounds(true);
        m_DraggablePanel.ResetPosition();
    }
}
