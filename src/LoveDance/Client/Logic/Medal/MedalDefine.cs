/*
 * Defines medal condition types numbered from 0, with MAX at 6, and medal kinds numbered from 1.
 */
namespace LoveDance.Client.Logic.Medal
{
	/// <summary>
	/// 勋章获得条件类型
	/// </summary>
	public enum MedalConditionType
	{
		Level = 0,
		VIPLevel = 1,
		BuyItem = 2,
		UseMoney = 3,
		Rank = 4,
		ClothEffect = 5,
		MAX = 6,
	}

	/// <summary>
	/// 勋章种类
	/// </summary>
	public enum MedalKindEnum
	{
		/// <summary>
		/// Starts at 1, so a zero default names no kind.
		/// </summary>
		VIP = 1,
		Loveliness = 2,
		Mood = 3,
		Version = 4,
		Fashion = 5,
		Other = 6,
		Honour = 7,
		Privilege = 8,
		Special = 9,
		MAX = 10,
	}
}
