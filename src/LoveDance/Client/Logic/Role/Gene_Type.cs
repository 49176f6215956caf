
namespace LoveDance.Client.Logic.Role
{
	/// <summary>
	/// 基因驱动类型定义
	/// </summary>
	public enum Gene_Type
	{
		/// <summary>
		/// None = 0 is the default, meaning no gene-driven effect.
		/// </summary>
		None = 0,
		
		/// <summary>
		/// 持续特效
		/// </summary>
		Duration = 1,

		/// <summary>
		/// 匹配特效
		/// </summary>
		Matchs = 2,

		/// <summary>
		/// 角色身上的物件特效
		/// </summary>
		InRole = 3,
		/// <summary>
		/// Equip has an explicit value of 4 between InRole and OneTime.
		/// </summary>
		Equip = 4,

		/// <summary>
		/// 一次持续时间特效
		/// </summary>
		OneTime = 5,
	}
}
