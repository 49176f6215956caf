/*
 * On show, writes one line per recorded rookie slot. When no slot has a rookie, it uses the
 * no-rookie tip instead.
 */
using System.Text;
using UnityEngine;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.DanceGroupCeremony;

/// <summary>
/// The ceremony's record (UIFlag.UI_DanceGroupCeremonyRecord), opened from its room: each rookie slot the room
/// records and the rookie in it.
/// </summary>
public class DanceGroup_CeremonyRecordWnd : UIWnd
{
    [SerializeField]
    private UILabel m_LabelRecord;

    public override void OnShowWnd(WndData wndData)
    {
        StringBuilder record = new StringBuilder();
        // Checks slots 1 through 8 only. A slot in the record without guest info is skipped.
        for (int index = 1; index <= 8; ++index)
        {
            CeremonyPlayerShowInfo rookie = DanceGroupCeremonyData.m_DicRookieRecord.ContainsKey(index) ? DanceGroupCeremonyData.GetCeremonyGuestByIndex(index) : null;
            if (rookie != null)
            {
                record.AppendLine(SystemTips.GetTipsContent("Ceremony_RookieShow", string.Empty, index.ToString(), rookie.m_strPlayerName));
            }
        }
        // TrimEnd removes the newline left by the last AppendLine.
        m_LabelRecord.text = record.Length > 0 ? record.ToString().TrimEnd() : SystemTips.GetTipsContent("Ceremony_NoRookie");
        base.OnShowWnd(wndData);
    }

    private void OnClickClose()
    {
        UIMgr.HideUI(UIID);
    }
}
