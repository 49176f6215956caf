using UnityEngine;

namespace LoveDance.Client.Logic.Announcement
{
	/// <summary>
	/// The numbers are fixed explicitly. Reordering members will not change them.
	/// </summary>
	public enum AnnounceType
	{
		Announce = 0,	//公告
		Active = 1,		//活动
		News = 2,		//新闻
	}

	/// <summary>
	/// 公告-超链接类型
	/// </summary>
	public enum HyperlinkType
	{
		/// <summary>
		/// None = 0 means a default-initialised announcement carries no link.
		/// </summary>
		None = 0,		//无
		Mall = 1,		//商城
		Recharge = 2,	//充值
	}

}
