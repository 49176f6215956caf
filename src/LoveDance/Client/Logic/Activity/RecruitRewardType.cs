/*
 * Names recruit reward kinds; Recruit_Accumulate is an alias equal to Acclumulate, value 0.
 */
namespace LoveDance.Client.Logic.Activity
{
	public enum RecruitRewardType
	{
		Acclumulate = 0, //累积奖励
		Cycle = 1, //循环奖励
		Recruit_Accumulate = Acclumulate,
	}
}
