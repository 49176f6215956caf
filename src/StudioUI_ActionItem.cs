/*
 * A cell in the studio action list: it receives the interior controller on creation and an action
 * item on show, and a click selects that action's group on the controller.
 */
using UnityEngine;

public class StudioUI_ActionItem : MonoBehaviour
{
    [SerializeField]
    private UISprite m_IconSprite = null;
    [SerializeField]
    private UILabel m_ActionID = null;
    private StudioActionItem m_StudioActionInfo;
    private StudioUI_InteriorCtrl m_StudioUIInteriorCtrl;

    void OnActionClickEvent()
    {
        m_StudioUIInteriorCtrl.OnSelectGroup((int)m_StudioActionInfo.StudioGroupActionInfo.m_ID);
    }


    void OnCellCreate(System.Collections.Generic.List<object> attachData)
    {
        m_StudioUIInteriorCtrl = attachData[0] as StudioUI_InteriorCtrl;
    }

    void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    void OnCellShow(object refreshData)
    {
        StudioActionItem studioActionInfo = refreshData as StudioActionItem;
        if (studioActionInfo != null)
        {
            // Reinitialises only when a different object is shown; the comparison is by reference.
            if ((object)m_StudioActionInfo != (object)studioActionInfo)
            {
                InitUnit(studioActionInfo);
            }
        }
    }

    void InitUnit(StudioActionItem si)
    {
        m_IconSprite.spriteName = si.StudioGroupActionInfo.m_Icon;
        m_IconSprite.MakePixelPerfect();
        m_StudioActionInfo = si;
        // The ID has at least two digits, so 7 shows as 07.
        m_ActionID.text = si.ID.ToString("D2");
    }
}
