using UnityEngine;
using LoveDance.Client.Common;

/// <summary>
/// An entry of the welfare list: the kind's icon and a mark while something waits to be taken;
/// a click opens the kind's window.
/// </summary>
public class WelfareItem : DragpanelItem
{
    [SerializeField]
    private UISprite m_Icon;
    [SerializeField]
    private GameObject m_TipMark;

    private EWelfareType m_WelfareType = EWelfareType.None;

    public void SetDragablePanelItemShow(UIDraggablePanel dragPanel)
    {
        if (DragPanelContents != null)
        {
            DragPanelContents.draggablePanel = dragPanel;
        }
        m_HasInit = true;
    }

    public void InitWelfareItem(string spriteName, EWelfareType type, bool hasSomething)
    {
        m_WelfareType = type;
        m_Icon.spriteName = spriteName;
        m_TipMark.SetActive(hasSomething);
    }

    private void OnClick()
    {
        if (m_WelfareType == EWelfareType.Checkin)
        {
            UIMgr.ShowUISync(UIFlag.UI_Signin, null);
        }
        else if (m_WelfareType == EWelfareType.Activeness)
        {
            UIMgr.ShowUISync(UIFlag.UI_Activeness, null);
        }
    }
}
