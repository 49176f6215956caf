/*
 * A row in the cloth-effect dropdown that remembers its level; a click sends the FSM an OnClick
 * event and has the settings controller apply that level and rebuild the list.
 */
using UnityEngine;

public class UIGameSetting_ClothEffectItem : DragpanelItem
{
    [SerializeField] private UILabel m_lblItemText;
    private int m_nLevel;
    private UIGameSetting_Control m_UIGS_Control;
    private PlayMakerFSM m_FSM;

    public UILabel LabelItem { get { return m_lblItemText; } }

    public void SetItemInfo(int level, string nItemName, UIGameSetting_Control uiGS_Control, PlayMakerFSM fsm)
    {
        m_nLevel= level;
        m_lblItemText.text = nItemName;
        m_UIGS_Control = uiGS_Control;
        m_FSM = fsm;
    }

    void OnClickChangeEffect()
    {
        m_FSM.SendEvent("OnClick");
        m_UIGS_Control.RefreshClothEffectItem(m_nLevel);
    }
}
