using LoveDance.Client.Logic.DanceGroup;
using UnityEngine;

/// <summary>
/// A dance group's information (UIFlag.UI_DanceGroupInfo), opened with the group's DanceGroupInfo from the hall
/// or an info card: its id, name, level, leader, members and honor.
/// </summary>
public class DanceGroup_InfoWnd : UIWnd
{
    [SerializeField]
    private UILabel m_LabelId;
    [SerializeField]
    private UILabel m_LabelName;
    [SerializeField]
    private UILabel m_LabelLevel;
    [SerializeField]
    private UILabel m_LabelLeader;
    [SerializeField]
    private UILabel m_LabelMembers;
    [SerializeField]
    private UILabel m_LabelHonor;

    public override void OnShowWnd(WndData wndData)
    {
        DanceGroupInfo info = wndData != null ? wndData.ExData as DanceGroupInfo : null;
        if (info != null)
        {
            m_LabelId.text = info.m_nGroupID.ToString();
            m_LabelName.text = info.m_strGroupName;
            m_LabelLevel.text = "Lv" + info.m_nGroupLevel;
            m_LabelLeader.text = info.m_strLeaderRoleName;
            m_LabelMembers.text = info.m_nMemberCount + "/" + info.m_nMaxMemberCount;
            m_LabelHonor.text = info.m_nHonor.ToString();
        }
        base.OnShowWnd(wndData);
    }

    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }
}
