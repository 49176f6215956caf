/*
 * Defines new-player guide actions and guide steps, all with explicit values.
 */
namespace LoveDance.Client.Logic.NewGuide
{
	public enum NewGuideAction
	{
		None = 0,
		GuideUseItem = 1,	// 通用缺道具使用
		GuideBuyItem = 2,	// 通用购买道具
	}
	public enum NewGuideStep
	{
		None = 0,
		/// <summary>
		/// Steps run 1 to 14 with no gaps, so each step's successor is its value plus one.
		/// </summary>
		GuideWelcome = 1,
		GuideGetWelfare = 2,
		GuideMall = 3,
		GuideDress = 4,
		GuideDance = 5,
		GuideOpenClothEffect = 6,
		GuideClothEffectReplace = 7,
		GuideClothEffectLevelUp = 8,
		GuideHorn = 9,
		GuideAddFriend = 10,
		GuidePhoto = 11,
		GuideViewGuideTradition = 12,
		GuideTradition = 13,
		GuideGoodBye = 14,
	}
}
