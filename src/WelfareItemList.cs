/*
 * Builds the scrollable welfare list. Each call resets the item cache, walks welfare types from
 * Checkin upward, and fills one cached item for each welfare object that exists and reports itself
 * open. It records the world position of the item matching the requested type. One frame later, a
 * coroutine either jumps the panel so that position meets the dock, or resets the scroll.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class WelfareItemList : MonoBehaviour
{
    [SerializeField]
    private Welfare_Control m_Control;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UISimpleGrid m_WelfareGrid;
    [SerializeField]
    private GameObject m_WelfarePrefab;
    [SerializeField]
    private Transform m_Dock;
    /// <summary>
    /// Created lazily on the first InitWelfareList call and kept for later rebuilds.
    /// </summary>
    private DragpanelItemCache<WelfareItem> m_ItemCache;

    public void InitWelfareList(bool needJump, EWelfareType curWelType)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<WelfareItem>(m_WelfarePrefab, m_WelfareGrid,m_DragPanel);
        }

        // Runs on every call, so each rebuild starts occupying items anew.
        m_ItemCache.ResetCache();
        Vector3 destPos = Vector3.zero;
        // Only types whose integer value is below 12 are considered.
        for (EWelfareType type = EWelfareType.Checkin; (int)type < 12; type++)
        {
            IWelfare welfare = WalfareFactory.GetWalfareByType(type);
            if (welfare != null && welfare.IsOpening())
            {
                WelfareItem item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    // Reused items that are already initialized skip the panel hookup.
                    if (!item.HasInit())
                    {
                        item.SetDragablePanelItemShow(m_DragPanel);
                    }
                    item.InitWelfareItem(welfare.GetSpritName(), type, welfare.GetState());

                    // If no open type matches, for example with None, destPos stays at
                    // Vector3.zero.
                    if (type == curWelType)
                    {
                        destPos = item.transform.position;
                    }
                }
            }

        }

        StartCoroutine(SetPanelPosition(needJump, destPos));
    }

    private IEnumerator SetPanelPosition(bool needJump, Vector3 destPos)
    {
        //让repositon完成后设置
        yield return 1;

        // A jump with an unmatched type therefore targets the world origin.
        if (needJump)
        {
            m_DragPanel.JumpToDestPosition(destPos, m_Dock.position);
        }
        else
        {
            m_DragPanel.ResetPosition();
        }

    }
}
