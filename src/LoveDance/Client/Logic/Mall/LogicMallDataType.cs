using LoveDance.Client.Logic.Activity;

namespace LoveDance.Client.Logic.Mall
{
	#region basic staff

	/// <summary>
	/// 特惠活动搜索类型
	/// </summary>
	public enum MallSpecialSearchType
	{
		None = 0,
		GroupBuying = 1,		//团购
		LimitedEdition = 2,		//限量抢购
		Auction = 3,			//拍卖
	}

	public enum SortType
	{
		/// <summary>
		/// Begin and Default are both 0, and End is 3, one past the last real sort.
		/// </summary>
		SortType_Begin = 0,
		SortType_Default = 0,
		SortType_Price_UP = 1,
		SortType_Price_Down = 2,
		SortType_End,
		SortType_Count = SortType_End,
	};

	/// <summary>
	/// 特惠商品购买状态
	/// </summary>
	public enum MallSpecialState
	{
		/// <summary>
		/// None = 0 is the default before any state has been set.
		/// </summary>
		None = 0,
		ComingSoon = 1,		//即将开始
		OnSale = 2,			//正在出售
		Finished = 3,		//已经结束
	}

	/// <summary>
	/// The state of the group buying (and of the limited edition sale).
	/// </summary>
	public enum GroupBuyingState
	{
		None = 0,
		ComeSoon = 1,
		OnSale = 2,
		Finished = 3,
	}

	/// <summary>
	/// What a special-mall purchase waits to be confirmed with.
	/// </summary>
	public class MallSpecialBuyInfo
	{
		public ushort m_Index = 0;
		public uint m_ItemID = 0;
		public uint m_Price = 0;
		public byte m_Paytype = 0;
	}

	#endregion
}
