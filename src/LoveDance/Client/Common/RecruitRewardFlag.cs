/*
 * Recruit reward states, numbered 0 to 2 by position.
 */
namespace LoveDance.Client.Common
{
    public enum RecruitRewardFlag
    {
        UnReward,
        HaveReward,//没有达成条件
        UnRecivied//没有领取
    }
}
