using UnityEngine;

namespace LoveDance.Client.Logic.Tips
{
	/// <summary>
	/// 无数据提示回调
	/// </summary>
	public delegate void CallBKNoData();

	/// <summary>
	/// 带数据提示回调
	/// </summary>
	public delegate void CallBKWithData(object data);
}
