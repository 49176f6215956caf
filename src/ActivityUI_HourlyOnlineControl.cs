using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Network.Activity;

/// <summary>
/// Time-slot online rewards: a stage per period, with its text; the reward is sent by the server.
/// </summary>
public class ActivityUI_HourlyOnlineControl : ActivityUI_StagePanel
{
    public void InitHourlyOnline(bool isFirst)
    {
        HourlyOnlineActivityInfo info = AllActivityData.m_HourlyOnlineInfo;
        SetTexts(info.m_Title, info.m_Content, 0, 0);
        foreach (PlainTextInfo period in info.m_ListPeriod)
        {
            AddStage(period.m_ExtraStr, period.m_listItem, period.m_nMoney, 0, false, false, null);
        }
        EndStages(isFirst);
    }
}
