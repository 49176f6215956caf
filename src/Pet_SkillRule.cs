/*
 * Shows scrollable rule text: SetRule fills the label, ShowRule resets the scroll position, and
 * the close button hides the panel.
 */
using UnityEngine;

public class Pet_SkillRule : MonoBehaviour
{
    #region Inspector Variable

    [SerializeField] private UILabel m_LabelRule;
    [SerializeField] private UIDraggablePanel m_DragPanel;

    #endregion

    public void SetRule(string rule)
    {
        m_LabelRule.text = rule;
    }

    public void ShowRule()
    {
        m_DragPanel.ResetPosition();
    }

    #region UICallBack

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }

    #endregion
}
