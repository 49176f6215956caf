/*
 * Lays the activity pictures side by side in a grid and shows one by shifting the grid left by
 * whole cell widths. InitPictureList fills the cache and jumps to the first picture. Update
 * accumulates time and advances when the interval passes, wrapping to the start. MovePicture is
 * the one path that sets the index, restarts the timer and notifies the receiver. SetIndexByType
 * changes only m_index, without moving the grid or restarting the timer.
 */
using UnityEngine;
using LoveDance.Client.Logic.Activity;

/// <summary>
/// The open activities' pictures side by side, one shown at a time (m_index); every m_Interval
/// seconds the next one comes, and the receiver hears of it (OnActPicMove with the picture).
/// </summary>
public class ActivityUI_PictureList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Receiver;
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private float m_Interval = 5f;

    public int m_index = 0;

    private DragpanelItemCache<ActivityUI_PictureItem> m_Cache = null;
    private float m_fShowTime = 0f;

    public void InitPictureList()
    {
        if (m_Cache == null)
        {
            m_Cache = new DragpanelItemCache<ActivityUI_PictureItem>(m_ItemPrefab, m_Grid);
        }
        m_Cache.ResetCache();
        foreach (AllActivityInfo info in AllActivityData.m_AllActList)
        {
            ActivityUI_PictureItem item = m_Cache.OccupyItem();
            if (item != null)
            {
                item.SetInfo(info, m_Receiver);
            }
        }
        MovePicture(0);
    }

    public void SetIndexByType(byte type)
    {
        // Takes the first item whose activity type matches; with no match m_index keeps its value.
        // m_Cache must already exist from InitPictureList.
        for (int i = 0; i < m_Cache.ItemList.Count; i++)
        {
            if (m_Cache.ItemList[i].m_ActInfo.m_ActivityType == type)
            {
                m_index = i;
                return;
            }
        }
    }

    public void MovePicture(int index)
    {
        m_index = index;
        m_fShowTime = 0f;
        // With CellWidth 400 and index 2 the grid sits at x -800, putting the third picture in
        // view.
        m_Grid.transform.localPosition = new Vector3(-m_Grid.CellWidth * index, 0f, 0f);
        // The message goes out only when the index names an existing item and a receiver is set.
        if (m_Cache != null && index < m_Cache.ItemList.Count && m_Receiver != null)
        {
            m_Receiver.SendMessage("OnActPicMove", m_Cache.ItemList[index].gameObject);
        }
    }

    void Update()
    {
        // Fewer than two pictures leaves nothing to rotate to, so the timer does not run.
        if (m_Cache == null || m_Cache.ItemList.Count < 2)
        {
            return;
        }
        m_fShowTime += Time.deltaTime;
        if (m_fShowTime >= m_Interval)
        {
            // The modulo wraps: with 3 pictures, index 2 advances to 0.
            MovePicture((m_index + 1) % m_Cache.ItemList.Count);
        }
    }
}
