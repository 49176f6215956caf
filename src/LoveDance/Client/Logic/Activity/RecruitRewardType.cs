using Client.Scripts.Component.Module;
using Kernel;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.Log;
using LoveDance.Client.Manager;
using Module;
using Utility.Log;

namespace LoveDance.Client.Logic.Activity
{
	/// <summary>
	/// Acclumulate is the default value 0, so an unset field reads as accumulated reward.
	/// </summary>
	public enum RecruitRewardType
	{
		Acclumulate = 0, //累积奖励
		Cycle = 1, //循环奖励
	}
}
