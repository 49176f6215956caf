using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Mall;

namespace LoveDance.Client.Logic.Mall
{
	/// <summary>
	/// The goods of the mall by goods id, as the server last sent them whole (or in parts), and the
	/// mall's help text.
	/// </summary>
	public static class MallGoodsData
	{
		static XQHashtable s_Goods = new XQHashtable();
		public static bool IsGoodsLoaded = false;
		public static string m_strMallHelpTitle = string.Empty;
		public static string m_strMallHelpContent = string.Empty;

		public static void Load(XQHashtable goodMap)
		{
			s_Goods = goodMap;
			IsGoodsLoaded = true;
		}

		/// <summary>
		/// The first part starts the goods afresh; they count as loaded once the last part is in.
		/// </summary>
		public static void LoadPart(GameMsg_S2C_AllMallGoodsInfo part)
		{
			if (part.m_CurrentIndex <= 1)
			{
				s_Goods = new XQHashtable();
			}
			foreach (object key in part.aGoodMap.Keys)
			{
				s_Goods[key] = part.aGoodMap[key];
			}
			IsGoodsLoaded = part.m_CurrentIndex == part.m_Total;
		}

		public static MallGood GetMallGoods(uint goodsID)
		{
			return s_Goods[goodsID] as MallGood;
		}

		public static bool IsOfType(MallGood good, GoodsType type)
		{
			switch (type)
			{
				case GoodsType.HOT: return good.m_nHotType != (byte)HotType.None;
				case GoodsType.REBATE: return MallUtil.IsRebate(good);
				case GoodsType.NEW: return good.m_bIsNew;
				case GoodsType.RECOMMEND: return good.m_bRecommend;
				case GoodsType.PRECIOUS: return good.m_bPrecious;
				default: return good.m_nGoodsType == (byte)type;
			}
		}

		public static bool IsOfCoin(MallGood good, GoodsCoinCategory coin)
		{
			switch (coin)
			{
				case GoodsCoinCategory.MB: return MallUtil.IsOnlyM(good);
				case GoodsCoinCategory.GlodCoin: return MallUtil.CanUseAllGoldCoin(good) || MallUtil.IsCoupon(good);
				default: return true;
			}
		}

		/// <summary>
		/// The goods of any of the types that can be paid as coin says, in the mall's order.
		/// </summary>
		public static List<MallGood> GetGoodsListByTypeArray(GoodsType[] types, GoodsCoinCategory coin)
		{
			List<MallGood> list = new List<MallGood>();
			foreach (MallGood good in s_Goods.Values)
			{
				if (IsOfCoin(good, coin) && System.Array.Exists(types, t => IsOfType(good, t)))
				{
					list.Add(good);
				}
			}
			return list;
		}
	}
}
