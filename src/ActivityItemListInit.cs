using UnityEngine;
using LoveDance.Client.Logic.Activity;

/// <summary>
/// The activity centre's list of open activities (AllActivityData.m_AllActList), an ActivityItem
/// each; the chosen one is lit and shown by the centre.
/// </summary>
public class ActivityItemListInit : MonoBehaviour
{
    [SerializeField]
    private ActivityCenterUI_Control m_Control;
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    private DragpanelItemCache<ActivityItem> m_Cache = null;
    private byte m_CurType = 0;

    /// <summary>
    /// Lists the activities and shows the one of that type, or the first when none is.
    /// </summary>
    public void InitActivityItemList(byte type)
    {
        Fill();
        ActivityItem chosen = null;
        foreach (ActivityItem item in m_Cache.ItemList)
        {
            if (chosen == null || item.m_ActInfo.m_ActivityType == type)
            {
                chosen = item;
            }
            if (item.m_ActInfo.m_ActivityType == type)
            {
                break;
            }
        }
        if (chosen != null)
        {
            Select(chosen);
        }
        m_DragPanel.ResetPosition();
    }

    /// <summary>
    /// Lists the activities again, keeping the one shown lit.
    /// </summary>
    public void RefreshActivityItemList()
    {
        Fill();
        foreach (ActivityItem item in m_Cache.ItemList)
        {
            item.SetLight(item.m_ActInfo.m_ActivityType == m_CurType);
        }
    }

    public void Select(ActivityItem chosen)
    {
        m_CurType = chosen.m_ActInfo.m_ActivityType;
        foreach (ActivityItem item in m_Cache.ItemList)
        {
            item.SetLight(item == chosen);
        }
        m_Control.SendMessage("OnClickActItem", chosen.gameObject);
    }

    private void Fill()
    {
        if (m_Cache == null)
        {
            m_Cache = new DragpanelItemCache<ActivityItem>(m_ItemPrefab, m_Grid, m_DragPanel);
        }
        m_Cache.ResetCache();
        foreach (AllActivityInfo info in AllActivityData.m_AllActList)
        {
            ActivityItem item = m_Cache.OccupyItem();
            if (item != null)
            {
                item.SetActivity(info);
            }
        }
    }
}
