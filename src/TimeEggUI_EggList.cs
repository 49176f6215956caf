/*
 * Lists eggs in a draggable grid. It uses a pooled item cache that is created on the first call.
 * Each call resets the cache, takes one item per TimeEggInfo, initialises it, and then scrolls the
 * panel back to its start.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.TimeEgg;
using LoveDance.Client.Logic.TimeEgg;
using LoveDance.Client.Logic.Amusement;
using LoveDance.Client.Data.Amusement;
public class TimeEggUI_EggList : MonoBehaviour 
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private GameObject m_Preb;

    private DragpanelItemCache<TimeEggUI_EggItem> m_ItemCache;

    public void InitEggList(List<TimeEggInfo> itemList)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<TimeEggUI_EggItem>(m_Preb, m_Grid, m_ParentPanel);
        }
        m_ItemCache.ResetCache();
        // If the cache hands back null, that entry is skipped, so fewer items than eggs can
        // appear; a null list would throw here.
        for (int i = 0; i < itemList.Count; ++i)
        {
            TimeEggUI_EggItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.Init(itemList[i]);
            }
        }
        m_ParentPanel.ResetPosition();
    }
}
