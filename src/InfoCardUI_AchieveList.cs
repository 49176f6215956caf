/*
 * Builds one cached grid item per achievement id and marks it unlocked when the player's id list
 * contains that id, then resets the scroll panel. It is a coroutine that yields once per step of
 * each item's icon setup, so a long list loads over many frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InfocardUI_AchieveList : MonoBehaviour {

    [SerializeField]
    UIDraggablePanel m_ParentPanel;

    [SerializeField]
    UISimpleGrid m_AchieveGrid;

    [SerializeField]
    Transform m_Dock;

    [SerializeField]
    GameObject m_Preb;

    DragpanelItemCache<InfocardUI_AchieveItem> m_ItemCache;

    /// <summary>
    /// 初始化成就面板列表
    /// </summary>
    /// <param name="achieveList"></param>
    public IEnumerator InitAchieveItemList(List<ushort> achieveList, List<uint> achList)
    {
        if (m_ItemCache == null)
        {
            // The cache is built on the first call and reused afterwards; ResetCache frees the
            // previous call's items before new ones are occupied.
            m_ItemCache = new DragpanelItemCache<InfocardUI_AchieveItem>(m_Preb, m_AchieveGrid);
        }
        m_ItemCache.ResetCache();

        for (int i = 0; i < achieveList.Count; i++)
        {
            InfocardUI_AchieveItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                IEnumerator itor = null;
                // The ushort id is widened to uint to match the player's list. Contains scans
                // linearly, so the whole loop makes up to achieveList.Count × achList.Count
                // comparisons.
                if (achList.Contains((uint)achieveList[i]))
                {
                    itor = item.SetAchieveItemInfo(achieveList[i], true);
                }
                else
                {
                    itor = item.SetAchieveItemInfo(achieveList[i], false);
                }
                while (itor.MoveNext())
                    yield return null;
            }
        }
        // Runs only after every item is set up, so the reset uses the final grid.
        m_ParentPanel.ResetPosition();
    }
}
