/*
 * On show, joins one line per divorce action. Each line's tip key is built from the action type's
 * enum name, with the sender and receiver filled in. Back runs DivorceData.QuitDivorceRoom as a
 * coroutine on the main coroutine host.
 */
using System.Text;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.Divorce;
using UnityEngine;

/// <summary>
/// The divorce's story in its scene (UIFlag.UI_DivorceAnimation): its steps, and the way back to the
/// world.
/// </summary>
public class DivorceAnimationUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_LabelActions;

    public override void OnShowWnd(WndData wndData)
    {
        StringBuilder text = new StringBuilder();
        foreach (DivorceActionInfo info in DivorceData.m_AllDivorceActList)
        {
            // Newlines go only between lines, never after the last.
            if (text.Length > 0)
            {
                text.Append('\n');
            }
            // The cast makes the key end in the MediaInvitationOpType member's name. A value with
            // no member appends its number instead.
            text.Append(SystemTips.GetTipsContent("Divorce_Action_" + (MediaInvitationOpType)info.m_ActionType,
                new string[] { string.Empty, info.m_SenderName, info.m_ReciverName }));
        }
        m_LabelActions.text = text.ToString();
        base.OnShowWnd(wndData);
    }

    void OnClickBackBtn()
    {
        MainCoroutine.mainCoroutine.StartCoroutine(DivorceData.QuitDivorceRoom());
    }
}
