using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Network.Activity;

/// <summary>
/// A text activity: its rewards are listed, each with its text; nothing is taken here.
/// </summary>
public class ActivityUI_PlainTextControl : ActivityUI_StagePanel
{
    public void InitItemReward()
    {
        PlainTextActivityInfo info = AllActivityData.m_PlainTextInfo;
        SetTexts(info.m_Title, info.m_Content, 0, 0);
        foreach (PlainTextInfo reward in info.m_ListRewardInfo)
        {
            AddStage(reward.m_ExtraStr, reward.m_listItem, reward.m_nMoney, 0, false, false, null);
        }
        EndStages(true);
    }
}
