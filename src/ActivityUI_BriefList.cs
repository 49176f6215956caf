/*
 * Fills a grid with one brief item per announcement and scrolls the grid upward each frame while
 * moving is on. InitBriefList refills the items, rewinds the grid to zero and starts the motion.
 * StartMoveBrief and StopMoveBrief only set the flag that Update reads.
 */
using UnityEngine;
using LoveDance.Client.Logic.Announcement;

/// <summary>
/// The announcements' titles (AnnouncementData), scrolling up at m_Speed and starting over once
/// all went by; they stop while an announcement is open.
/// </summary>
public class ActivityUI_BriefList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Receiver;
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private float m_Speed = 20f;

    private DragpanelItemCache<ActivityUI_BriefItem> m_Cache = null;
    private bool m_bMoving = false;

    public void InitBriefList()
    {
        if (m_Cache == null)
        {
            // The cache is built on the first call only and reset on every call, so InitBriefList
            // can be called again to refill the list.
            m_Cache = new DragpanelItemCache<ActivityUI_BriefItem>(m_ItemPrefab, m_Grid);
        }
        m_Cache.ResetCache();
        foreach (CAnnounceInfo info in AnnouncementData.ListAnnounce)
        {
            ActivityUI_BriefItem item = m_Cache.OccupyItem();
            if (item != null)
            {
                item.SetInfo(info, m_Receiver);
            }
        }
        // Rewinding to zero makes each new list start scrolling from its first title.
        m_Grid.transform.localPosition = Vector3.zero;
        StartMoveBrief();
    }

    public void StartMoveBrief()
    {
        m_bMoving = true;
    }

    public void StopMoveBrief()
    {
        m_bMoving = false;
    }

    void Update()
    {
        // Nothing moves before the first init or when there are no announcements.
        if (!m_bMoving || m_Cache == null || m_Cache.ItemList.Count == 0)
        {
            return;
        }
        Vector3 pos = m_Grid.transform.localPosition;
        pos.y += m_Speed * Time.deltaTime;
        // Wraps once the grid has risen the height of all items. With CellHeight 30 and 4 items, y
        // past 120 jumps back to 0, so at a speed of 20 one pass takes 6 seconds.
        if (pos.y > m_Grid.CellHeight * m_Cache.ItemList.Count)
        {
            pos.y = 0f;
        }
        m_Grid.transform.localPosition = pos;
    }
}
