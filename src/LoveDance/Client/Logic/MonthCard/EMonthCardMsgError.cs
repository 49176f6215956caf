namespace LoveDance.Client.Logic.MonthCard
{
	/// <summary>
	/// 开通月卡与领取月卡奖励错误定义
	/// </summary>
	public enum EMonthCardMsgError
	{
		/// <summary>
		/// Only 0 means success. Every nonzero value is a specific failure.
		/// </summary>
		EMonthCardMsgError_Success = 0,

		EMonthCardMsgError_ConfigNot = 1,//配置表不存在

		EMonthCardMsgError_HaveOpen = 2, //月卡已经开通

		EMonthCardMsgError_NotOpen = 3, //月卡没有开通

		EMonthCardMsgError_MCoinNotEnough = 4, //钻石不足

		EMonthCardMsgError_HaveGetReward = 5, //已经领取过奖励
	}

}
