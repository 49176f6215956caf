using System.Collections.Generic;
using LoveDance.Client.Network.DanceGroupChallenge;

namespace LoveDance.Client.Logic.DanceGroupChallenge
{
    /// <summary>
    /// The dance group challenge as the client knows it: the stage being played (indexes from 1),
    /// the group level a challenge needs, the result of the last stage (null when none) and the
    /// cleared stages whose rewards the role has not taken.
    /// </summary>
    public static class DanceGroupChallengeData
    {
        public static ChallengeScoreInfo m_ScoreInfo = null;
        public static int m_nCurStoreyIndex = 0;
        public static ushort m_nRequestLevel = 0;
        public static List<StoreyReward> m_ListRewardStorey = new List<StoreyReward>();

        public static void SerializeRewardStorey(List<StoreyReward> rewardStoreys)
        {
            m_ListRewardStorey = rewardStoreys;
        }

        /// <summary>
        /// The stage's rewards were taken: it leaves the list.
        /// </summary>
        public static void RemoveRewardStorey(int storeyIndex)
        {
            m_ListRewardStorey.RemoveAll(s => s.m_nStoreyIndex == storeyIndex);
        }

        public static void ClearChallengeScoreInfo()
        {
            m_ScoreInfo = null;
        }

        /// <summary>
        /// The page (from 0) of count stages that holds the current stage.
        /// </summary>
        public static int GetCurStoreyPage(int count)
        {
            return m_nCurStoreyIndex > 0 ? (m_nCurStoreyIndex - 1) / count : 0;
        }
    }
}
