/*
 * Reacts to three messenger events: show one rookie's slot, name and praise count; hide it; and
 * show every rookie's praises. Listeners are added in Awake and removed in OnDestroy, so they stay
 * active as long as the object exists, even while the window is hidden. Every show starts with
 * both panels hidden until events arrive. Leaving only sends the quit request and does not hide
 * the window here.
 */
using System.Text;
using UnityEngine;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroupCeremony;

/// <summary>
/// The ceremony in its hall (UIFlag.UI_DanceGroupCeremony): the rookie the hall shows (its slot, name and
/// praises), then, once the praise opens, every rookie's praises; leaving sends the quit request.
/// </summary>
public class DanceGroup_CeremonyWnd : UIWnd
{
    [SerializeField]
    private GameObject m_GoRookie;
    [SerializeField]
    private UILabel m_LabelRookieName;
    [SerializeField]
    private UILabel m_LabelPraiseCount;
    [SerializeField]
    private GameObject m_GoPraise;
    [SerializeField]
    private UILabel m_LabelPraiseList;

    private void Awake()
    {
        // The int carried by the event is the rookie slot index.
        Messenger<int>.AddListener(GameMsgUtil.Ceremony_ShowPraisePlayer, ShowRookie);
        Messenger.AddListener(GameMsgUtil.Ceremony_HidePraisePlayer, HideRookie);
        Messenger.AddListener(GameMsgUtil.Ceremony_ShowPraiseButton, ShowPraise);
    }

    private void OnDestroy()
    {
        Messenger<int>.RemoveListener(GameMsgUtil.Ceremony_ShowPraisePlayer, ShowRookie);
        Messenger.RemoveListener(GameMsgUtil.Ceremony_HidePraisePlayer, HideRookie);
        Messenger.RemoveListener(GameMsgUtil.Ceremony_ShowPraiseButton, ShowPraise);
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_GoRookie.SetActive(false);
        m_GoPraise.SetActive(false);
        base.OnShowWnd(wndData);
    }

    private void ShowRookie(int index)
    {
        CeremonyPlayerShowInfo rookie = DanceGroupCeremonyData.GetCeremonyGuestByIndex(index);
        CeremonyRookieInfo praise = DanceGroupCeremonyData.GetRookieInfoByIndex(index);
        // A missing guest gives an empty name, and missing praise info gives a count of 0.
        m_LabelRookieName.text = SystemTips.GetTipsContent("Ceremony_RookieShow", string.Empty, index.ToString(), rookie != null ? rookie.m_strPlayerName : string.Empty);
        m_LabelPraiseCount.text = (praise != null ? praise.m_nPraiseCount : 0).ToString();
        m_GoRookie.SetActive(true);
    }

    private void HideRookie()
    {
        m_GoRookie.SetActive(false);
    }

    private void ShowPraise()
    {
        StringBuilder list = new StringBuilder();
        // Lines follow the order of m_ListRookiePraiseInfos. An entry without a guest still gets a
        // line, with an empty name.
        foreach (CeremonyRookieInfo praise in DanceGroupCeremonyData.m_ListRookiePraiseInfos)
        {
            CeremonyPlayerShowInfo rookie = DanceGroupCeremonyData.GetCeremonyGuestByIndex(praise.m_nRookieIndex);
            list.AppendLine(SystemTips.GetTipsContent("Ceremony_RookiePraise", string.Empty, rookie != null ? rookie.m_strPlayerName : string.Empty, praise.m_nPraiseCount.ToString()));
        }
        // Trimmed so no trailing newline follows the last rookie.
        m_LabelPraiseList.text = list.ToString().TrimEnd();
        m_GoPraise.SetActive(true);
    }

    private void OnClickLeaveBtn()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestQuitCeremony());
    }
}
