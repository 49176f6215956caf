// 文件名 :AnnounItemListInit.cs
// 功能描述 :所有公告条目列表类

using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

/// <summary>
/// 所有公告条目列表类
/// </summary>
public class AnnounItemListInit : MonoBehaviour
{
    /// <summary>
    /// 当前滑动区域UI
    /// </summary>
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    /// <summary>
    /// 操作的预制体
    /// </summary>
    [SerializeField]
    private GameObject m_Preb;

    /// <summary>
    /// 挂载节点对象
    /// </summary>
    [SerializeField]
    private UISimpleGrid m_AnnounceGrid;

    /// <summary>
    /// 广告目标按钮
    /// </summary>
    [SerializeField]
    private GameObject m_Target;

    /// <summary>
    /// 当前对话区对齐节点
    /// </summary>
    [SerializeField]
    private Transform m_Dock;

    /// <summary>
    /// 条目缓存对象
    /// </summary>
    private DragpanelItemCache<AnnounItem> m_ItemCache;

    /// <summary>
    /// 初始化公告对话列表
    /// </summary>
    public void InitAnnounceItemList(List<CAnnounceInfo> pList, byte index)
    {
        // The cache is created on first use and reused on later calls, so item objects are
        // recycled rather than instantiated again.
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<AnnounItem>(m_Preb, m_AnnounceGrid);
        }
        // ResetCache releases the items from the last fill before this one starts.
        m_ItemCache.ResetCache();
        int i = 0;
        Vector3 orgPos = Vector3.zero;
        for (i = 0; i < pList.Count; i++)
        {
            AnnounItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                // The one-time setup runs only for items not yet initialised. SetItemInfo sets
                // that flag, so recycled items keep their wiring.
                if (!item.HasInit())
                {
                    item.m_ControlReciv = gameObject;
                    item.AnnounceRadio.startsChecked = false;
                    item.AnnounceRadio.radioButtonRoot = transform;
                    item.m_ControlReciv = m_Target;
                }
                item.SetItemInfo(pList[i]);

                // The entry whose m_nIndex matches is checked at once, and its button message is
                // sent by hand to show its content. Its world position is kept for scrolling.
                if (pList[i].m_nIndex == index)
                {
                    item.AnnounceRadio.CheckedInstantly = true;
                    UIButtonMessage btn = item.AnnounceButton;
                    btn.target.SendMessage(btn.functionName, btn.gameObject, SendMessageOptions.DontRequireReceiver);
                    orgPos = item.transform.position;
                }
            }
        }

        // Index 0 selects the first item and scrolls to the top. Any other index scrolls so the
        // matched item lines up with m_Dock.
        if (index == 0)
        {
            // 默认选中第一个元素
            ShowFirstAnnounce();
            m_ParentPanel.ResetPosition();
        }
        else
        {
            Vector3 orglocal = m_ParentPanel.transform.InverseTransformPoint(orgPos);
            Vector3 dockpos = m_ParentPanel.transform.InverseTransformPoint(m_Dock.position);
            // Both points are in panel space, so the offset is their y difference. With the dock
            // at y -50 and the item at -300, the panel moves up by 250.
            Vector3 acceptTos = new Vector3(0, dockpos.y - orglocal.y, 0.0f);
            m_ParentPanel.DisableSpring();
            m_ParentPanel.MoveRelative(acceptTos);
        }
        // The list is clamped back inside the panel bounds at once, in case the shift overshot.
        m_ParentPanel.RestrictWithinBounds(true);
    }

    /// <summary>
    /// 由外部调用直接选中第一个对话框
    /// </summary>
    public void ShowFirstAnnounce()
    {
        // This assumes InitAnnounceItemList has already created the cache, since m_ItemCache is
        // used without a null check.
        if (m_ItemCache.ItemList.Count > 0 && m_ItemCache.ItemList[0] != null)
        {
            m_ItemCache.ItemList[0].AnnounceRadio.CheckedInstantly = true;
            UIButtonMessage btn = m_ItemCache.ItemList[0].AnnounceButton;
            btn.target.SendMessage(btn.functionName, btn.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}
