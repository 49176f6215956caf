using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Logic.Quest;

/// <summary>
/// The quest window's tabs, one Mission_KindNode per kind, in a scrolling grid.
/// </summary>
public class Mission_KindGroup : MonoBehaviour
{
    [SerializeField]
    private GameObject m_KindPrefab;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    private DragpanelItemCache<Mission_KindNode> m_Cache = null;

    /// <summary>
    /// The window may be shown (and ask for its tabs) before its Start made them; there are none then.
    /// </summary>
    private DragpanelItemCache<Mission_KindNode> Cache
    {
        get
        {
            if (m_Cache == null)
            {
                m_Cache = new DragpanelItemCache<Mission_KindNode>(m_KindPrefab, m_Grid, m_DragPanel);
            }
            return m_Cache;
        }
    }

    public void InitKindGroup()
    {
        Cache.ResetCache();
    }

    public void CreateKinds(List<QuestData.EKindType> listType, List<string> listName)
    {
        for (int i = 0; i < listType.Count; i++)
        {
            Mission_KindNode node = Cache.OccupyItem();
            if (node != null)
            {
                node.SetKind(listType[i], listName[i]);
                node.SetLight(false);
            }
        }
    }

    public Mission_KindNode GetKindNode(QuestData.EKindType kindType)
    {
        foreach (Mission_KindNode node in Cache.ItemList)
        {
            if (node.KindType == kindType)
            {
                return node;
            }
        }
        return null;
    }

    /// <summary>
    /// Lights that kind's tab; every other tab goes dark.
    /// </summary>
    public void TurnLight(QuestData.EKindType kindType, bool isLight)
    {
        foreach (Mission_KindNode node in Cache.ItemList)
        {
            node.SetLight(isLight && node.KindType == kindType);
        }
    }

    public void RefreshKindState(QuestData.EKindType kindType, bool hasMission, bool hasFinish)
    {
        Mission_KindNode node = GetKindNode(kindType);
        if (node != null)
        {
            node.SetState(hasMission, hasFinish);
        }
    }

    /// <summary>
    /// 0 when the kind's tab is inside the panel's view, 1 when it is above it, 2 when below.
    /// </summary>
    public int CheckKindNodeInView(QuestData.EKindType kindType)
    {
        Mission_KindNode node = GetKindNode(kindType);
        UIPanel panel = m_DragPanel.GetComponent<UIPanel>();
        if (node == null || panel == null)
        {
            return 0;
        }
        Vector4 clip = panel.clipRange;
        float y = m_DragPanel.transform.InverseTransformPoint(node.transform.position).y;
        if (y > clip.y + clip.w * 0.5f)
        {
            return 1;
        }
        if (y < clip.y - clip.w * 0.5f)
        {
            return 2;
        }
        return 0;
    }

    public void ResetPosition()
    {
        m_DragPanel.ResetPosition();
    }
}
