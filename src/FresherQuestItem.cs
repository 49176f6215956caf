/*
 * One selectable day entry in the newcomer quest list. It holds the quest it represents and shows
 * a finished or can-finish marker based on the quest state. When its checkbox becomes checked, it
 * reports itself to the UIFresherQuest_Ctrl given in SetRadioRoot.
 */
using UnityEngine;
using LoveDance.Client.Data.Quest;
using LoveDance.Client.Network.Quest;
using LoveDance.Client.Logic.Quest;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Common;

public class FresherQuestItem : DragpanelItem
{
    [SerializeField]
    private UICheckboxExtern m_SelfCheckBox;
    [SerializeField]
    private UILabel m_LabelDay;
    [SerializeField]
    private GameObject m_StateFinish;   //已完成
    [SerializeField]
    private GameObject m_StateCanFinish; //可完成
    
    private UIFresherQuest_Ctrl m_FresherQuestCtrl;
    private QuestItem m_QuestInfo;

    public QuestItem GetQuestItem
    {
        get { return m_QuestInfo; }
    }

    public void Init(QuestItem info)
    {
        m_QuestInfo = info;
    }

    /// <summary>
    /// Markers appear only when validTime is true: HaveAward shows the finished marker and UnAward
    /// shows the can-finish marker. Every other state, and any state outside valid time, hides
    /// both.
    /// </summary>
    public void SetState(QuestState state,bool validTime)
    {
        if (validTime)
        {
            if (state == QuestState.HaveAward)
            {
                m_StateFinish.SetActive(true);
                m_StateCanFinish.SetActive(false);
            }
            else if (state == QuestState.UnAward)
            {
                m_StateCanFinish.SetActive(true);
                m_StateFinish.SetActive(false);
            }
            else
            {
                m_StateCanFinish.SetActive(false);
                m_StateFinish.SetActive(false);
            }
        }
        else
        {
            m_StateCanFinish.SetActive(false);
            m_StateFinish.SetActive(false);
        }
    }

    /// <summary>
    /// FresherQuestItemList passes its own transform here, so all items share one radio root. The
    /// call also marks the item as initialised so the list does not repeat it for a reused cell.
    /// </summary>
    public void SetRadioRoot(Transform target, UIFresherQuest_Ctrl fresherQuestCtrl)
    {
        m_FresherQuestCtrl = fresherQuestCtrl;
        m_SelfCheckBox.radioButtonRoot = target;
        m_HasInit = true;
    }

    public void SetTitle(string title)
    {
        m_LabelDay.text = title;
    }

    public UICheckboxExtern GetCheckBox()
    {
        return m_SelfCheckBox;
    }

    /// <summary>
    /// Unchecked events are ignored, and nothing is forwarded before SetRadioRoot has supplied the
    /// controller.
    /// </summary>
    public void OnClickEvent(bool isCheck)
    {
        if (isCheck && m_FresherQuestCtrl != null)
        {
            m_FresherQuestCtrl.OnSelectItem(this);
        }
    }
}
