using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Activity
{
    /// <summary>
    /// One reward step of the recruit activity (RecruitData) and whether it is reached and taken.
    /// </summary>
    public class RecruitRewardInfo
    {
        public RecruitRewardType m_Type = RecruitRewardType.Acclumulate;
        public int m_nLevel = 0;
        public RecruitRewardFlag m_Flag = RecruitRewardFlag.UnReward;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_Type = (RecruitRewardType)DataIn.GetByte();
            m_nLevel = DataIn.GetInt();
            m_Flag = (RecruitRewardFlag)DataIn.GetByte();
        }
    }
}
