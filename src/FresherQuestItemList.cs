/*
 * Builds and refreshes the newcomer quest day list from FresherQuestData. InitItemList occupies
 * one pooled FresherQuestItem per quest and wires first-time cells to the shared radio root and
 * controller. It also checks the current quest's item and sets each item's state marker and day
 * title. RefreshItemList later updates quest data and states in place without rebuilding the
 * cells.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Quest;
using LoveDance.Client.Network.Quest;
using LoveDance.Client.Logic.Quest;

public class FresherQuestItemList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private UISimpleGrid m_SelfGrid;
    [SerializeField]
    private UIFresherQuest_Ctrl m_FresherQuestUICtrl;
    [SerializeField]
    private UIPanel m_Panel;
    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;
    
    private DragpanelItemCache<FresherQuestItem> m_ItemCache;

    public void InitItemList()
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<FresherQuestItem>(m_ItemPrefab, m_SelfGrid);
        }

        m_ItemCache.ResetCache();

        List<QuestItem> questInfos = FresherQuestData.GetQuests();

        if (questInfos.Count > 0)
        {
            for (int i = 0; i < questInfos.Count; i++)
            {
                FresherQuestItem item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    // HasInit belongs to the cached item, so a reused cell keeps the radio root it
                    // got on first use.
                    if (!item.HasInit())
                    {
                        item.SetRadioRoot(transform, m_FresherQuestUICtrl);
                    }

                    QuestItem info = questInfos[i];
                    CFresherQuestDoc doc = FresherQuestData.GetQuestDocByID(info.m_nQuestID);

                    if (doc != null)
                    {
                        item.Init(info);

                        // The current quest's item is forced checked. If it was already checked,
                        // OnClickEvent is called directly so the controller still receives the
                        // selection.
                        if (questInfos[i].m_nQuestID == FresherQuestData.m_CurrentQuest)
                        {
                            if (item.GetCheckBox().isChecked)
                            {
                                item.OnClickEvent(true);
                            }
                            item.GetCheckBox().CheckedInstantly = true;
                        }

                        // A quest counts as within valid time when its ID is not above the current
                        // quest's. With current quest 3, quests 2 and 3 are valid and quest 4 is
                        // not.
                        bool validTime = FresherQuestData.GetQuests()[i].m_nQuestID <= FresherQuestData.m_CurrentQuest ? true : false;
                        
                        item.SetState((QuestState)info.m_nState, validTime);
                        
                        string contentStr = SystemTips.GetTipsContent("SevenDay_Day",new string[]{string.Empty,doc.m_nDay.ToString()});
                        item.SetTitle(contentStr);
                    }
                }
            }
        }

        // Springing is turned off and the panel kept within bounds before its position is reset.
        m_DraggablePanel.DisableSpring();
        m_DraggablePanel.RestrictWithinBounds(true);
        m_DraggablePanel.ResetPosition();
    }

    /// <summary>
    /// Pairs the i-th cached item with the i-th quest, so it relies on the quest list keeping the
    /// order and length it had when InitItemList ran. The checked item re-notifies the controller
    /// after its state is updated.
    /// </summary>
    public void RefreshItemList()
    {
        for (int i = 0; i < m_ItemCache.ItemList.Count; i++)
        {
            m_ItemCache.ItemList[i].Init(FresherQuestData.GetQuests()[i]);
            CFresherQuestDoc doc = FresherQuestData.GetQuestDocByID(m_ItemCache.ItemList[i].GetQuestItem.m_nQuestID);

            if (doc != null)
            {
                bool validTime = FresherQuestData.GetQuests()[i].m_nQuestID <= FresherQuestData.m_CurrentQuest ? true : false;
                m_ItemCache.ItemList[i].SetState((QuestState)FresherQuestData.GetQuests()[i].m_nState, validTime);
            }

            if (m_ItemCache.ItemList[i].GetCheckBox().isChecked)
            {
                m_ItemCache.ItemList[i].OnClickEvent(true);
            }
        }
    }
}
