using System.Collections.Generic;
using LoveDance.Client.Network.DanceGroup;

namespace LoveDance.Client.Logic.DanceGroup
{
    /// <summary>
    /// The hall's cached group list, filled page by page. m_RequestIndex is the zero-based place
    /// the next page starts at, m_MaxCount the number of groups the server has, and m_ApplyCount
    /// the applications the role has pending (at most 5).
    /// </summary>
    public static class DanceGroupHallData
    {
        public static int m_RequestIndex = 0;
        public static uint m_MaxCount = 0;
        public static int m_ApplyCount = 0;

        private static List<DanceGroupInfo> s_GroupList = new List<DanceGroupInfo>();

        public static void AddDanceGroupInfoList(GameMsg_S2C_SendDanceGroupInfoList msg)
        {
            m_MaxCount = msg.m_nTotalCount;
            for (int i = 0; i < msg.m_DanceGroupInfoList.Count; i++)
            {
                AddNewInfo(msg.m_DanceGroupInfoList[i]);
                m_RequestIndex++;
            }
        }

        /// <summary>
        /// A group already listed is replaced in its place; a new one goes at the end.
        /// </summary>
        public static void AddNewInfo(DanceGroupInfo info)
        {
            for (int i = 0; i < s_GroupList.Count; i++)
            {
                if (s_GroupList[i].m_nGroupID == info.m_nGroupID)
                {
                    info.m_index = i;
                    s_GroupList[i] = info;
                    return;
                }
            }
            info.m_index = s_GroupList.Count;
            s_GroupList.Add(info);
        }

        public static DanceGroupInfo GetDanceGroupInfoById(uint groupID)
        {
            for (int i = 0; i < s_GroupList.Count; i++)
            {
                if (s_GroupList[i].m_nGroupID == groupID)
                {
                    return s_GroupList[i];
                }
            }
            return null;
        }

        public static List<DanceGroupInfo> GetDanceGroupList()
        {
            return s_GroupList;
        }

        public static void ClearDanceGroupHallCache()
        {
            s_GroupList.Clear();
            m_RequestIndex = 0;
            m_MaxCount = 0;
        }
    }
}
