/*
 * Shows a storey's reward entries in a scrollable grid, taking items from a DragpanelItemCache of
 * DanceGroup_ChallengeRewardItem that is created on first use. InitRewardList resets the pool and
 * places one item per element of the given list. ClearAllItem only resets the pool. The two button
 * handlers scroll the panel left or right by a fixed step.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;
using UnityEngine;
using LoveDance.Client.Logic.DanceGroupChallenge;

///////////////////////////////////////////////////////////////////////////////
//舞团挑战奖励List
///////////////////////////////////////////////////////////////////////////////
public class DanceGroup_ChallengeRewardList : MonoBehaviour
{
    [SerializeField] private UIDraggablePanel m_DragPanel;
    [SerializeField] private UISimpleGrid m_SimpleGrid;
    [SerializeField] private GameObject m_GoRewardPrefab;

    private DragpanelItemCache<DanceGroup_ChallengeRewardItem> m_ItemCache;

    //初始化奖励列表
    public void InitRewardList(List<RewardItemElem> rewardList)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<DanceGroup_ChallengeRewardItem>(m_GoRewardPrefab, m_SimpleGrid);
        }
        m_ItemCache.ResetCache();

        DanceGroup_ChallengeRewardItem item = null;
        RewardItemElem tempItem = null;
        // rewardList must not be null; an empty list leaves the grid with no items.
        for (int i = 0; i < rewardList.Count; i++)
        {
            item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                tempItem = rewardList[i];
                item.InitRewardItem(tempItem);
            }
        }

        m_DragPanel.ResetPosition();
    }

    //清除当前物品
    public void ClearAllItem()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }


    //单击 L-Btn
    private void OnClickLeftBtn()
    {
        // Setting scrollWheelFactor to 1 before each scroll makes both buttons move by the same
        // 0.30 step, in opposite directions.
        m_DragPanel.scrollWheelFactor = 1.0f;
        m_DragPanel.Scroll(-0.30f);
    }
    //单击 R-Btn
    private void OnClickRightBtn()
    {
        m_DragPanel.scrollWheelFactor = 1.0f;
        m_DragPanel.Scroll(+0.30f);
    }
}
