/*
 * Builds the scrolling fresher reward list: one pooled FresherRewardItem per day reward, then one
 * for the all-sign reward if there is one. Each is placed at a running Y offset that the items
 * themselves push down through AddShift. After building, it either scrolls the panel so the
 * current day's entry lines up with a dock transform or resets the panel position. During the
 * welfare guide step it then broadcasts a message that the entries listen for to attach guide
 * arrows.
 */
using UnityEngine;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Network.Activity;

using LoveDance.Client.Common.Messengers;

  

public class FresherRewardItemList : MonoBehaviour   
{
    [SerializeField]
    private UIFresherRewardCtrl m_Control;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private GameObject m_Preb;

    [SerializeField]
    private Transform m_Dock;

    /// <summary>
    /// Vertical position for the next entry; reset to 0 on each build and lowered as entries call
    /// AddShift.
    /// </summary>
    private int m_YShift;

    private DragpanelItemCache<FresherRewardItem> m_ItemCache;

    public void AddShift(int shift)
    {
        m_YShift += shift;
    }

    /// <summary>
    /// 界面关闭，清除缓存
    /// </summary>
    public void Clear()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }

    /// <summary>
    /// 初始化列表
    /// </summary>
    public void InitItemList(bool reposition, bool needJump, UIFresherRewardCtrl ctrl)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<FresherRewardItem>(m_Preb, m_Grid);
        }

        // Cache and shift are reset on every build so entries start from the top and no entries
        // from the last build remain.
        m_ItemCache.ResetCache();
		
        ResetShift();       

        Vector3 currentDayPos = Vector3.zero;

        for (int i = 0; i < AllActivityData.m_FresherRewardDataInfo.GetFresherReward().Count; ++i)
        {
            FresherRewardItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                if (!item.HasInit())
                {
                    item.SetDragPanel(m_DragPanel);
                }

				// Position is taken from the shift before SetItem, because SetItem adds this
				// entry's height for the next one.
				item.gameObject.transform.localPosition = new Vector3(0, m_YShift, 0);
				item.gameObject.transform.localScale = Vector3.one;
                item.SetRewardCtrl(ctrl);
                item.SetItem(AllActivityData.m_FresherRewardDataInfo.GetFresherReward()[i], this);
                if (AllActivityData.m_FresherRewardDataInfo.GetFresherReward()[i].m_nID == AllActivityData.m_FresherRewardDataInfo.m_CurrentDay)
                {
                    // World position of the current day's entry; if no entry matches, it stays
                    // zero and the jump below aims at the origin.
                    currentDayPos = item.transform.position;
                }
            }
        }

        FresherRewardInfo info = AllActivityData.m_FresherRewardDataInfo.GetAllSignReward();
        if (info != null)
        {
            FresherRewardItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                // The all-sign entry always gets SetDragPanel and gets no SetRewardCtrl call here.
                item.SetDragPanel(m_DragPanel);
                item.gameObject.transform.localPosition = new Vector3(0, m_YShift, 0);
                item.gameObject.transform.localScale = Vector3.one;
                item.SetItem(info, this);
            }
        }

        if (needJump)
        {
            //将Dragpanel SetRelative 到当天这个Item的位置
            Vector3 currentDayRelativePos = m_DragPanel.transform.InverseTransformPoint(currentDayPos);
            Vector3 dockRelativePos = m_DragPanel.transform.InverseTransformPoint(m_Dock.position);

            // Y gap between the dock and the current day in panel space: dock at -50 and entry at
            // -410 gives +360, which moves the content so the entry sits at the dock. Spring is
            // disabled before the move and bounds are restricted after it.
            Vector3 moveOffset = new Vector3(0, dockRelativePos.y - currentDayRelativePos.y, 0);
            m_DragPanel.DisableSpring();
            m_DragPanel.MoveRelative(moveOffset, true);
            m_DragPanel.RestrictWithinBounds(true);
        }
        else
        {
            if (reposition)
            {
                m_DragPanel.ResetPosition();
            }
        }

        {
            // Broadcast after all positions are set, so entries that attach arrows use the final
            // layout.
            if (LoveDance.Client.Logic.NewGuide.NewGuideData.m_CurrentGuideStep == LoveDance.Client.Logic.NewGuide.NewGuideStep.GuideGetWelfare)
            {
                Messenger.Broadcast("NewGuide_FresherRewardListInit", MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
    }

    private void ResetShift()
    {
        m_YShift = 0;
    }
}
