/*
 * Shows the quests of one kind as rows taken from a DragpanelItemCache, which is built the first
 * time it is needed from the prefab, grid and drag panel. Create resets the cache and fills one
 * row per quest id from three parallel lists read at the same index. Later lookups by quest id
 * scan the occupied rows to light a row, change its state or point the guide arrow at it.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Data.Quest;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic.Quest;

/// <summary>
/// The quests of the open kind (m_eKindType), one Mission_ItemNode each, in a scrolling grid.
/// </summary>
public class Mission_ItemList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    public QuestData.EKindType m_eKindType = QuestData.EKindType.MAX;

    private DragpanelItemCache<Mission_ItemNode> m_Cache = null;

    /// <summary>
    /// The cache is built on first access, by which time the serialized fields are assigned.
    /// </summary>
    private DragpanelItemCache<Mission_ItemNode> Cache
    {
        get
        {
            if (m_Cache == null)
            {
                m_Cache = new DragpanelItemCache<Mission_ItemNode>(m_ItemPrefab, m_Grid, m_DragPanel);
            }
            return m_Cache;
        }
    }

    public void FreeAll()
    {
        Cache.ResetCache();
    }

    /// <summary>
    /// Keeps only the first nNeedCount rows in use; Create fills them again.
    /// </summary>
    public void FreeEmptyItemNode(int nNeedCount)
    {
        // The whole cache is reset, not only the extra rows. With 5 rows and nNeedCount 3 all five
        // are freed; with 3 rows or fewer nothing changes.
        if (Cache.ItemList.Count > nNeedCount)
        {
            Cache.ResetCache();
        }
    }

    public void Create(List<ushort> listIDs, List<string> listName, List<QuestState> listState)
    {
        Cache.ResetCache();
        // listName and listState must be at least as long as listIDs, since all three are read at
        // index i.
        for (int i = 0; i < listIDs.Count; i++)
        {
            Mission_ItemNode node = Cache.OccupyItem();
            // When OccupyItem returns null, that quest gets no row.
            if (node != null)
            {
                node.SetItem(listIDs[i], listName[i], listState[i]);
                node.SetLight(false);
            }
        }
        // Puts the panel back at its start position after the rows change.
        m_DragPanel.ResetPosition();
    }

    private Mission_ItemNode GetNode(ushort missionID)
    {
        // A linear scan, so if an id appears twice the first row wins.
        foreach (Mission_ItemNode node in Cache.ItemList)
        {
            if (node.MissionID == missionID)
            {
                return node;
            }
        }
        return null;
    }

    public bool CheckMissionInList(ushort missionID)
    {
        return GetNode(missionID) != null;
    }

    /// <summary>
    /// Lights that quest's row; every other row goes dark.
    /// </summary>
    public void TurnLight(ushort missionID, bool isLight)
    {
        foreach (Mission_ItemNode node in Cache.ItemList)
        {
            // Passing false for isLight darkens every row.
            node.SetLight(isLight && node.MissionID == missionID);
        }
    }

    public void ResetItemState(ushort missionID, QuestState state)
    {
        Mission_ItemNode node = GetNode(missionID);
        if (node != null)
        {
            node.SetState(state);
        }
    }

    /// <summary>
    /// Points the guide arrow at the guide quest's row.
    /// </summary>
    public void ShowGuideItemNode(ushort missionID)
    {
        Mission_ItemNode node = GetNode(missionID);
        if (node != null)
        {
            // For a quest with no row, the arrow is left where it is.
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(node.NewGuideDock, GuideArrowDir.R2L);
        }
    }
}
