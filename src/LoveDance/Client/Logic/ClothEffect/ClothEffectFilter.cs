namespace LoveDance.Client.Logic.ClothEffect
{
	#region 枚举

	/// <summary>
	/// 装扮类型枚举
	/// </summary>
	public enum ClothEffectFilter {
		/// <summary>
		/// Hair through Suit are implicitly 0 to 4. Seal is pinned to 5, so new outfit types must
		/// not take 5.
		/// </summary>
		Hair = 0,
		Coat,
		Pant,
		Shoes,
		Suit,


		//非装扮
		Seal = 5		//印章
	}

	#endregion
}
