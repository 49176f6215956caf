/*
 * Fills the first-recharge reward grid from a reward list, occupying one pooled cell per entry,
 * then resets the draggable panel's position.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network;

public class FirstReChargeUI_ItemList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private Vector3 m_VectOffset;
    [SerializeField]
    private GameObject m_GoPrefab;
    
    private DragpanelItemCache<FirstReChargeUI_Item> m_ItemCache;

    public void InitRewardItemList(List<RewardItemElem> rewardList)
    {
        // The cache is created lazily on first use and kept. ResetCache runs on every call, before
        // any cell is occupied for the new list.
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<FirstReChargeUI_Item>(m_GoPrefab, m_SimpleGrid, m_VectOffset);
        }
        m_ItemCache.ResetCache();

        for (int i = 0; i < rewardList.Count; i++)
        {
            FirstReChargeUI_Item item = m_ItemCache.OccupyItem();
            // An entry gets no cell when OccupyItem returns null.
            if (item != null)
            {
                item.InitRewardItem(rewardList[i]);
            }
        }

        m_ParentPanel.ResetPosition();
    }
}
