using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Activity;

namespace LoveDance.Client.Logic.Activity
{
    /// <summary>
    /// The player's recruit (invitation) activity: the own invitation code, how many players it
    /// brought, and the reward steps (GameMsg_S2C_GetInvitationInviterInfoSuc).
    /// </summary>
    public static class RecruitData
    {
        public static string m_strInvitationCode = string.Empty;
        public static int m_nInviteeCount = 0;
        public static List<RecruitRewardInfo> m_ListRewardInfo = new List<RecruitRewardInfo>();

        public static void SerializableRecruit(GameMsg_S2C_GetInvitationInviterInfoSuc msg)
        {
            if (msg == null)
            {
                return;
            }
            m_strInvitationCode = msg.m_strInvitationCode;
            m_nInviteeCount = msg.m_nInviteeCount;
            m_ListRewardInfo = msg.m_ListRewardInfo;
        }

        /// <summary>
        /// Sets the flag of the step; a step the list lacks changes nothing.
        /// </summary>
        public static void UpdateRewardInfo(RecruitRewardType type, int level, RecruitRewardFlag flag)
        {
            for (int i = 0; i < m_ListRewardInfo.Count; ++i)
            {
                RecruitRewardInfo info = m_ListRewardInfo[i];
                if (info != null && info.m_Type == type && info.m_nLevel == level)
                {
                    info.m_Flag = flag;
                }
            }
        }
    }
}
