using LoveDance.Client.Data.Quest;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Quest;

public static class Mission_Util
{
    /// <summary>
    /// The condition's text ("Quest_Complete_" and its kind, filled with what it counts and how
    /// many), and the player's progress on the quest's target of that kind, e.g. "(2/5)".
    /// </summary>
    public static string GetCompleteString(IQuestComplete complete, QuestItem qItem)
    {
        string text = SystemTips.GetTipsContent("Quest_Complete_" + complete.m_Type.ToString(),
            new string[] { string.Empty, complete.m_nParam.ToString(), complete.m_nCount.ToString() });
        for (int i = 0; i < qItem.m_listTarget.Count; i++)
        {
            QuestTargetSend target = qItem.m_listTarget[i];
            if (target.m_ntype == (byte)complete.m_Type)
            {
                text += "(" + target.m_nCompleteCount + "/" + target.m_nRequireCount + ")";
                break;
            }
        }
        return text;
    }
}
