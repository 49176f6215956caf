using LoveDance.Client.Logic.GuideArrow;
using UnityEngine;

namespace LoveDance.Client.Logic.GuideArrow
{
	/// <summary>
	/// 箭头引导方向
	/// </summary>
	public enum GuideArrowDir
	{
		/// <summary>
		/// None is declared last, so its value is 4 and not 0. A default-initialised field is L2R.
		/// </summary>
		L2R,		//左到右
		R2L,		//右到左
		T2B,		//顶到底
		B2T,		//底到顶
		None,		//无箭头
	}
}
