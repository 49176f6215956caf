using UnityEngine;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.NewGuide;

/// <summary>
/// The guide's dialog (UIFlag.UI_GuideDialog): what a guide quest's NPC says when its step starts or ends
/// (NewGuideData.ShowQuestStartDialog, ShowQuestEndDialog); the data is the NPC's image and words. While it
/// shows, the guide waits; closed, the guide shows its arrow.
/// </summary>
public class GuideDialogUI_Ctrl : UIWnd
{
    [SerializeField]
    private UISprite m_NpcImage;
    [SerializeField]
    private UILabel m_Content;

    public override void OnShowWnd(WndData wndData)
    {
        string[] dialog = wndData != null ? wndData.ExData as string[] : null;
        if (dialog != null && dialog.Length > 1)
        {
            m_NpcImage.spriteName = dialog[0];
            m_Content.text = dialog[1];
        }
        NewGuideData.m_HasShowDialog = true;
        NewGuideData.m_InShowDialog = true;
        base.OnShowWnd(wndData);
    }

    void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
        NewGuideData.m_InShowDialog = false;
        Messenger.Broadcast("NewGuide_ShowGuideArrow", MessengerMode.DONT_REQUIRE_LISTENER);
    }
}
