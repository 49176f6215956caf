/*
 * Defines handbook clothing filters: Begin is 0, Hair through WeddingRing are 1 to 9, and All is
 * 10.
 */
using LoveDance.Client.Data.Handbook;
using UnityEngine;

namespace LoveDance.Client.Logic.Handbook
{ 
	#region Basic Data Define

	/// <summary>
	/// 图鉴时装类型过滤
	/// </summary>
	public enum HandbookClothTypeFilter
	{
		Begin = 0,

		Hair,
		Coat,
		Pant,
		Shoes,
		Hand,
		Wing,
		Badge,
		Other,
		WeddingRing,

		All
	}
	#endregion
}
