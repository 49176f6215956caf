/*
 * Lays out reward entries on fixed dock transforms. InitRewardList returns all pooled entries,
 * then places one per reward under the matching dock, so rewards beyond the dock count are not
 * shown. The first dock moves to a single- or multi-reward position, and every used dock starts at
 * near-zero scale.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network.MagicArray;

public class MagicArray_RewardList : MonoBehaviour
{
    [SerializeField]
    MagicArray_RewardControl m_Control;
    [SerializeField]
    UISimpleGrid m_SimpleGrid;
    [SerializeField]
    GameObject m_GoRewardPrefab;
    [SerializeField]
    List<Transform> m_ListDockTrans;
    [SerializeField]
    Vector3 m_VecSingleReward;
    [SerializeField]
    Vector3 m_VecMulitRewards;

    DragpanelItemCache<MagicArray_RewardItem> m_ItemCache;

    public void InitRewardList(List<MagicArrayRewardInfo> rewardList)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<MagicArray_RewardItem>(m_GoRewardPrefab, m_SimpleGrid);
        }
        m_ItemCache.ResetCache();
        Vector3 tempVec = Vector3.zero;
        if (rewardList.Count == 1)
        {
            tempVec = m_VecSingleReward;
        }
        else
        {
            tempVec = m_VecMulitRewards;
        }
        // Stops at the shorter of the two lists; for example, 12 rewards with 10 docks shows 10.
        for (int i = 0; i < rewardList.Count && i < m_ListDockTrans.Count; i++)
        {
            MagicArray_RewardItem tempItem = m_ItemCache.OccupyItem();
            if (tempItem != null)
            {
                tempItem.InitRewardItem(rewardList[i]);
                tempItem.transform.parent = m_ListDockTrans[i];
                tempItem.transform.localPosition = Vector3.zero;
                if (i == 0)
                {
                    // Only dock 0 moves. It uses m_VecSingleReward for exactly one reward and
                    // m_VecMulitRewards otherwise.
                    m_ListDockTrans[i].localPosition = tempVec;
                }
                // Each used dock is set to 0.001 scale, which keeps it invisible until it is
                // scaled up.
                m_ListDockTrans[i].transform.localScale = new Vector3(0.001f, 0.001f, 1f);
            }
        }
    }

    public void ClearRewardList()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}
