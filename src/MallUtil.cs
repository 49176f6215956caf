using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mall;

/// <summary>
/// Rules of mall goods shared by the mall, cart and gift screens.
/// </summary>
public static class MallUtil
{
	public static bool IsOnlyM(MallGood good)
	{
		return good.m_nPayType == (byte)MallGood.PayType.Pay_RMB;
	}

	public static bool IsCoupon(MallGood good)
	{
		return good.m_nPayType == (byte)MallGood.PayType.Pay_All_Mixed;
	}

	public static bool CanUseAllGoldCoin(MallGood good)
	{
		return good.m_nPayType == (byte)MallGood.PayType.Pay_Dance_Coin;
	}

	public static bool CanUseAllMBbind(MallGood good)
	{
		return good.m_nPayType == (byte)MallGood.PayType.Pay_MBind;
	}

	/// <summary>
	/// A rebated goods costs m_nDiscount percent of its price.
	/// </summary>
	public static bool IsRebate(MallGood good)
	{
		return good.m_nDiscount > 0 && good.m_nDiscount < 100;
	}

	/// <summary>
	/// What each of the four price options gives: days of use for an item that runs out, else a count.
	/// </summary>
	public static List<string> GetNumsLabel(MallGood good)
	{
		bool timed = good.m_ItemInfo != null && good.m_ItemInfo.m_nMatune > 0;
		List<string> labels = new List<string>();
		for (int i = 0; i < good.m_anNum.Length; i++)
		{
			labels.Add(SystemTips.GetTipsContent(timed ? "Mall_NumDays" : "Mall_NumCount", string.Empty, good.m_anNum[i].ToString()));
		}
		return labels;
	}

	/// <summary>
	/// The corner tag of a goods: rebate before hot before new; hidden when none applies.
	/// </summary>
	public static void SetTagIconForGoods(MallGood good, UISprite tag, bool bBig = false)
	{
		string name = string.Empty;
		if (IsRebate(good))
		{
			name = "mall_tag_rebate";
		}
		else if (good.m_nHotType != 0)
		{
			name = "mall_tag_hot";
		}
		else if (good.m_bIsNew)
		{
			name = "mall_tag_new";
		}
		tag.gameObject.SetActive(name.Length > 0);
		if (name.Length > 0)
		{
			tag.spriteName = bBig ? name + "_big" : name;
		}
	}

	/// <summary>
	/// By goods id, a map of the goods' price options (byte index to a copy of the goods with that
	/// option picked); maxNum becomes the most options a goods has.
	/// </summary>
	public static XQHashtable CreateTypeGoodMap(XQHashtable goodMap, ref uint maxNum)
	{
		XQHashtable result = new XQHashtable();
		foreach (object key in goodMap.Keys)
		{
			MallGood good = (MallGood)goodMap[key];
			XQHashtable options = new XQHashtable();
			for (byte i = 0; i < 4; i++)
			{
				if (good.GetPrice(i) > 0)
				{
					MallGood option = good.Clone();
					option.m_nIndexInMap = i;
					options[i] = option;
				}
			}
			if ((uint)options.Count > maxNum)
			{
				maxNum = (uint)options.Count;
			}
			result[key] = options;
		}
		return result;
	}

	public static void RequestSomeGoods(List<uint> goodsIDs)
	{
		GameMsg_C2S_MallGoodsInfo msg = new GameMsg_C2S_MallGoodsInfo();
		msg.nGoodType = (byte)MallGoodType.MALL_SOME;
		msg.m_listGoodsID.AddRange(goodsIDs);
		NetworkMgr.SendMsg(msg);
	}

	public static PeddleGood TransGoodToPeddle(MallGood good)
	{
		PeddleGood peddle = new PeddleGood();
		peddle.m_nType = good.m_nType;
		peddle.m_nIndexInMap = good.m_nIndexInMap;
		peddle.m_nPayType = good.m_nPayType;
		return peddle;
	}

	/// <summary>
	/// Buys the bill's goods; buyFrom is the MALL_GOODS_BUYFROM_TYPE of the screen.
	/// </summary>
	public static void OnBuy(GoodsBill bill, byte buyFrom)
	{
		GameMsg_C2S_MallBuy msg = new GameMsg_C2S_MallBuy();
		msg.nBuyFromType = buyFrom;
		for (int i = 0; i < bill.m_ListGoods.Count; i++)
		{
			msg.AddGood(TransGoodToPeddle(bill.m_ListGoods[i]));
		}
		NetworkMgr.SendMsg(msg);
	}
}
