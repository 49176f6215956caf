/*
 * Shows one row of an activity list. UpdateView fills the description and progress labels from
 * ActivenessItemInfo, then shows either a go-to button or a completed icon. The go-to button
 * passes the item's Condition to ActivenessViewCtrl.OpenPage. The owner must assign
 * ActivenessItemInfo before calling UpdateView, and ActivenessViewCtrl before the button is used.
 * If any serialized reference or the info is missing, UpdateView only logs an error and changes
 * nothing.
 */
using UnityEngine;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;
/// <summary>
/// 活跃度项控制脚本
/// </summary>
public class ActivenessItem : MonoBehaviour
{

    public ActivenessUI_Controller ActivenessViewCtrl { get; set; }

    public ActivenessItemInfo ActivenessItemInfo { get; set; }

    [SerializeField]
    private GameObject m_CompletedIconObj;

    [SerializeField]
    private UILabel m_CompleteStatusLabel;

    [SerializeField]
    private UILabel m_DescriptionLabel;

    [SerializeField]
    private GameObject m_GotoButtonObj;

    [SerializeField]
    private UIDragPanelContents m_PanelContents;

    /// <summary>
    /// Links this row to the scrolling panel, so dragging the row scrolls the list. Does nothing
    /// when no drag contents component is assigned.
    /// </summary>
    public void SetDragPanel(UIDraggablePanel panel)
    {
        if(m_PanelContents != null)
        {
            m_PanelContents.draggablePanel = panel;
        }
    }

    public void UpdateView()
    {
        if (m_CompletedIconObj != null && m_GotoButtonObj != null && m_CompleteStatusLabel != null
           && m_DescriptionLabel != null && ActivenessItemInfo != null)
        {
            // The description is looked up by a tips key built from "Activeness_" and Condition,
            // then " +" and the reward value are appended.
            m_DescriptionLabel.text = SystemTips.GetTipsContent("Activeness_" + ActivenessItemInfo.Condition) + " +" + ActivenessItemInfo.ActivenessValue;
            m_CompleteStatusLabel.text = ActivenessItemInfo.CurrentValue + "/" + ActivenessItemInfo.MinValue;

            // Example: CurrentValue 3 and MinValue 5 show "3/5" with the go-to button; 5 of 5
            // hides the button and shows the completed icon. Only exact equality counts as
            // complete.
            if (ActivenessItemInfo.CurrentValue == ActivenessItemInfo.MinValue)
            {
                m_GotoButtonObj.SetActive(false);
                m_CompletedIconObj.SetActive(true);
            }
            else
            {
                m_GotoButtonObj.SetActive(true);
                m_CompletedIconObj.SetActive(false);
            }
        }
        else
        {
            Debug.LogError("ActivenessItemController UpdateView Null Error!");
        }
    }

    public void OnClickGotoBtn()
    {
        if (ActivenessViewCtrl != null && ActivenessItemInfo != null)
        {
            ActivenessViewCtrl.OpenPage(ActivenessItemInfo.Condition);
        }
        else
        {
            Debug.LogError("ActivenessViewCtrl or ActivenessItemData can not be null !! ");
        }
    }

    public void DestroySelf()
    {
        Object.Destroy(this.gameObject);
    }

    private void OnItemClick()
    {
        // Shows the item's Detail text in an OK box whose callback does nothing.
        TipsBoxMgr.ShowOKTipsBox(ActivenessItemInfo.Detail, () => { return; });
    }
}
