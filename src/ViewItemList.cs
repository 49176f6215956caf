/*
 * Fills the guide panel's grid with one ViewGuideItem per song mode, taking items from a reusable
 * cache, and then positions the scroll panel. When a jump is requested, the panel moves so the
 * item for curMode lines up with m_Dock; otherwise its position is reset. Each item is linked to
 * the controller before Init, so its clicks reach the controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;

public class ViewItemList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UISimpleGrid m_ItemsGrid;
    [SerializeField]
    private GameObject m_Preb;
    [SerializeField]
    private UIViewGuide_Ctrl m_ViewGuideCtrl;
    [SerializeField]
    private Transform m_Dock;

    DragpanelItemCache<ViewGuideItem> m_ItemCache;

    public void InitItemList(List<SongMode> itemList, bool needJump, SongMode curMode)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<ViewGuideItem>(m_Preb, m_ItemsGrid, m_ParentPanel);
        }
        m_ItemCache.ResetCache();

        Vector3 vJumpPos = Vector3.zero;
        // This holds the world position of the item matching curMode. If no item matches, it stays
        // at zero.
        for (int index = 0; index < itemList.Count; ++index)
        {
            ViewGuideItem gameItem = m_ItemCache.OccupyItem();
            if (gameItem != null)
            {
                if (!gameItem.HasInit())
                    gameItem.DragablePanelItemShow(m_ParentPanel);

                gameItem.SetViewGuideCtrl(m_ViewGuideCtrl);
                SongMode curMod = itemList[index];
                gameItem.Init(curMod);
                if (curMod == curMode)
                {
                    vJumpPos = gameItem.transform.position;
                }
            }
        }
        // The caller's list is emptied here.
        itemList.Clear();
        StartCoroutine(SetPanelPosition(needJump, vJumpPos));
    }

    IEnumerator SetPanelPosition(bool needJump, Vector3 destPos)
    {
        // Yielding a plain value waits one frame before the panel is moved.
        yield return 1; 
        if (needJump)
        {
            m_ParentPanel.JumpToDestPosition(destPos, m_Dock.position);
        }
        else
        {
            m_ParentPanel.ResetPosition();
        }
    }
}
