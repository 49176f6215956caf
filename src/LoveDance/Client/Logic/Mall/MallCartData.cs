using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Mall;

namespace LoveDance.Client.Logic.Mall
{
	/// <summary>
	/// The mall's shopping cart: goods by item type, as the mall sells them.
	/// </summary>
	public static class MallCartData
	{
		private static readonly Dictionary<uint, MallGood> s_Goods = new Dictionary<uint, MallGood>();

		public static Dictionary<uint, MallGood> Data
		{
			get { return s_Goods; }
		}

		public static int Count
		{
			get { return s_Goods.Count; }
		}

		public static bool ContainsKey(uint itemType)
		{
			return s_Goods.ContainsKey(itemType);
		}

		/// <summary>
		/// Puts the goods of that item in the cart (a copy, so the option picked is the cart's);
		/// goods the mall doesn't sell are left out.
		/// </summary>
		public static void Add(uint itemType)
		{
			MallGood good = MallGoodsData.GetMallGoods(itemType);
			if (good != null)
			{
				s_Goods[itemType] = good.Clone();
			}
		}

		public static void Remove(uint itemType)
		{
			s_Goods.Remove(itemType);
		}

		public static void Clear()
		{
			s_Goods.Clear();
		}
	}

	/// <summary>
	/// The sex whose goods (and model) the mall shows.
	/// </summary>
	public static class MallGenderFilter
	{
		public static Sex_Type GenderFilter = Sex_Type.None;

		/// <summary>
		/// Goods for either sex always pass.
		/// </summary>
		public static bool Pass(MallGood good)
		{
			return GenderFilter == Sex_Type.None || good.m_ItemInfo == null || good.m_ItemInfo.m_SexNeed == 0
				|| good.m_ItemInfo.m_SexNeed == GenderFilter;
		}
	}
}
