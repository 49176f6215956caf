using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Quest;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.Quest;

/// <summary>
/// The selected quest's rewards, Mission_RewardNode each: from AndRewardBegin on, the numerical
/// and item rewards in the order they are added.
/// </summary>
public class Mission_RewardList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_RewardPrefab;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    private DragpanelItemCache<Mission_RewardNode> m_Cache = null;

    private DragpanelItemCache<Mission_RewardNode> Cache
    {
        get
        {
            if (m_Cache == null)
            {
                m_Cache = new DragpanelItemCache<Mission_RewardNode>(m_RewardPrefab, m_Grid, m_DragPanel);
            }
            return m_Cache;
        }
    }

    public void FreeAll()
    {
        Cache.ResetCache();
    }

    public void FreeEmptyItemNode(int nNeedCount)
    {
        if (Cache.ItemList.Count > nNeedCount)
        {
            Cache.ResetCache();
        }
    }

    public void AndRewardBegin()
    {
        Cache.ResetCache();
    }

    /// <summary>
    /// Values and types are paired by index; the icon is "Quest_Reward_" and the type's base name,
    /// VIP types (8 above) are marked lucky.
    /// </summary>
    public void Create_Value(List<int> numerics, List<Quest_Reward_Type> types)
    {
        for (int i = 0; i < types.Count; i++)
        {
            Mission_RewardNode node = Cache.OccupyItem();
            if (node != null)
            {
                bool isVip = types[i] >= Quest_Reward_Type.Quest_VipReward_Exp;
                node.SetReward("Quest_Reward_" + QuestData.GetItemTypeFromRewardType(types[i]).ToString(), numerics[i], isVip);
            }
        }
    }

    public void Create_Item(List<CQuestItem> items, bool isLucky)
    {
        for (int i = 0; i < items.Count; i++)
        {
            Mission_RewardNode node = Cache.OccupyItem();
            if (node != null)
            {
                CItemInfo info = ItemDataMgr.GetByID(items[i].m_nItemID);
                node.SetReward(info != null ? info.m_strIcon : string.Empty, items[i].m_nCount, isLucky);
            }
        }
    }
}
