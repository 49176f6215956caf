using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;

/// <summary>
/// Base of the activity centre's panels: the activity's title, text and time ("Activity_Time" with
/// the first and last day), and its stages, an ActivityUI_StageItem each.
/// </summary>
public class ActivityUI_StagePanel : MonoBehaviour
{
    [SerializeField]
    protected ActivityCenterUI_Control m_Control;
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UILabel m_Content;
    [SerializeField]
    private UILabel m_Time;
    [SerializeField]
    private GameObject m_StagePrefab;
    [SerializeField]
    private UISimpleGrid m_StageGrid;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    private DragpanelItemCache<ActivityUI_StageItem> m_Stages = null;

    /// <summary>
    /// Times are seconds since 1970; 0 and 0 show no time.
    /// </summary>
    protected void SetTexts(string title, string content, uint startTime, uint endTime)
    {
        m_Title.text = title;
        m_Content.text = content;
        if (startTime == 0 && endTime == 0)
        {
            m_Time.text = string.Empty;
        }
        else
        {
            m_Time.text = SystemTips.GetTipsContent("Activity_Time", new string[] { string.Empty,
                CommonFunc.GetDateTimeByUnsignedInt32From1970(startTime).ToString("yyyy-MM-dd"),
                CommonFunc.GetDateTimeByUnsignedInt32From1970(endTime).ToString("yyyy-MM-dd") });
        }
        if (m_Stages == null)
        {
            m_Stages = new DragpanelItemCache<ActivityUI_StageItem>(m_StagePrefab, m_StageGrid, m_DragPanel);
        }
        m_Stages.ResetCache();
    }

    protected void AddStage(string condition, List<RewardItemElem> items, int money, int bindCoin, bool canGet, bool got, Callback onGet)
    {
        ActivityUI_StageItem stage = m_Stages.OccupyItem();
        if (stage != null)
        {
            stage.SetStage(condition, items, money, bindCoin, canGet, got, onGet);
        }
    }

    /// <summary>
    /// On a first show the list starts from its top; a refresh keeps where it was.
    /// </summary>
    protected void EndStages(bool isFirst)
    {
        if (isFirst)
        {
            m_DragPanel.ResetPosition();
        }
    }
}
