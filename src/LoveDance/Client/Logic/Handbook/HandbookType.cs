/*
 * Defines handbook effect levels, with Lv1 to Lv6 as 1 to 6 and All as 7, and the handbook sort
 * orders.
 */
namespace LoveDance.Client.Logic.Handbook
{
	#region Basic Data Define
	public enum EffectLevel
	{
		None = 0,
		Lv1,
		Lv2,
		Lv3,
		Lv4,
		Lv5,
		Lv6,

		All
	}

	public enum HandbookSortType
	{
		NewFront = 0,
		OldFront,
		Like,
		Dislike,
		Collect,
	}
	#endregion

}
