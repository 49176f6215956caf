

/*
 * Quest enums for condition kinds, reward kinds, destroy kinds, tab groups, round sub-tabs and the
 * newer main types, all stored as integers.
 */
using LoveDance.Client.Logic.Role;

namespace LoveDance.Client.Data.Quest
{
	public enum Quest_Condition_Type : int
	{
		Quest_Condition_None = 0,
		/// <summary>
		/// Numbered implicitly from here, so ChargeVersion is 15; inserting a member shifts every
		/// later value.
		/// </summary>
		Quest_Condition_LevelMin,
		Quest_Condition_VipLevel,
		Quest_Condition_Sex,
		Quest_Condition_XingZuo,
		Quest_Condition_HasLover,
		Quest_Condition_HasMarried,
		Quest_Condition_Intimacy,
		Quest_Condition_PreQuest,
		Quest_Condition_ObtainItem,
		Quest_Condition_UseItem,
		Quest_Condition_HasDanceGroup,
		Quest_Condition_DanceGroupContribution,
		Quest_Condition_DanceGroupLevel,
		Quest_Condition_Item,
		Quest_Condition_ChargeVersion,
	};

	public enum Quest_Reward_Type : int
	{
		Quest_Reward_None = 0,
		Quest_Reward_Exp = 1,
		Quest_Reward_Money = 2,
		Quest_Reward_Honor = 3,
		Quest_Reward_Contribution = 4,
		Quest_Reward_VipValue = 5,
		Quest_Reward_Intimacy = 6,
		Quest_Reward_Item = 7,
		Quest_Reward_BindMCoin = 8,
		/// <summary>
		/// Each VIP reward is its base reward plus 8, as in Quest_VipReward_Exp 9 =
		/// Quest_Reward_Exp 1 + 8.
		/// </summary>
		Quest_VipReward_Exp = 9,
		Quest_VipReward_Money = 10,
		Quest_VipReward_Honor = 11,
		Quest_VipReward_Contribution = 12,
		Quest_VipReward_VipValue = 13,
		Quest_VipReward_Intimacy = 14,
		Quest_VipReward_Item = 15,
		Quest_VipReward_BindMCoin = 16,
		/// <summary>
		/// One past the last reward, so it can size an array indexed by reward type.
		/// </summary>
		Quest_Reward_MAX = 17,
	};

	public enum Quest_Destroy_Type : int
	{
		Quest_Destroy_None = 0,
		Quest_Destroy_Level = 1,
		Quest_Destroy_Divorce = 2,
		Quest_Destroy_LeaveDanceGroup = 3,
	};

	/// <summary>
	/// 任务大类型（任务页签）
	/// </summary>
	public enum eQuestGroupType
	{
		/// <summary>
		/// Values skip 3, 4 and 7, so casting those ints yields no named group.
		/// </summary>
		GROW = 1, // 成长
		DALIY = 2,
		ACTIVITY = 5,
		GUIDE = 6,
		NORMAL = 8, // 普通
		DANCE_GROUP = 9,
		MARRIAGE = 10
	}

	/// <summary>
	/// 任务小类型（任务子标签）
	/// </summary>
	public enum eQuestRoundType
	{
		NONE = 0,
		NO_WAIT_TIME = 1,	// 限时
		HAS_WAIT_TIME = 2,	// 不限时
	}

	/// <summary>
	/// 新的任务主类型
	/// </summary>
	public enum eQuestTypeNew
	{
		eQuestTypeNew_Invalid = 0, // 无效
		/// <summary>
		/// Grow is 1 and each later type adds one, up to Custom at 5.
		/// </summary>
		eQuestTypeNew_Grow,        // 成长
		eQuestTypeNew_Daily,       // 日常任务
		eQuestTypeNew_Activity,    // 活动
		eQuestTypeNew_Guide,       // 新手
		eQuestTypeNew_Custom,      // 自定义
	}

}
