using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Network.Activity;

/// <summary>
/// Online time: a stage per time online ("OnLineTime_Stage", in minutes); only the current stage
/// can be taken, once its countdown is over.
/// </summary>
public class ActivityUI_OnLineTimeRewardControl : ActivityUI_StagePanel
{
    /// <summary>
    /// needJump: opened from the online-time button, the list starts from its top.
    /// </summary>
    public void InitOnLineReward(bool isFirst, bool needJump)
    {
        OnLineTimeRewardInfo info = AllActivityData.m_OnLineTimeInfo;
        SetTexts(info.m_strTitle, info.m_strContent, info.m_nStartTime, info.m_nEndTime);
        foreach (OnLineTimeItem stage in info.m_OnLineTimeList)
        {
            bool isCurrent = stage.m_nIndex == info.m_CurIndex;
            AddStage(SystemTips.GetTipsContent("OnLineTime_Stage", new string[] { string.Empty, (stage.m_nRequireTime / 60).ToString() }),
                stage.m_listItem, stage.m_nMoney, 0, isCurrent && info.CanGetReward(), stage.m_bAlreadyGet,
                delegate() { m_Control.RequestGetOnLineTimeReward(); });
        }
        EndStages(isFirst || needJump);
    }
}
