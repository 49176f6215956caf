/*
 * Shows the mall shopping cart: it builds one CartUnit row per cart good, totals their prices, and
 * lets the player pay for the goods, present them, or ask another role to buy them. Opening the
 * window fills the grid from MallCartData or from goods passed in MallCartParam. If the mall
 * catalogue is not loaded yet, it first requests the catalogue from the server. shoppingCartGoods
 * and cartGoodsUnits hold the same keys and are rebuilt together by InitGoods, after which
 * Calculate refreshes the totals that PayOff and the present and ask-for panels read. Server
 * results arrive through handlers registered in Start.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic.Experience;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.SystemSetting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CartControl : UIWnd
{
	/// <summary>
	/// Of these values, this class branches only on Default, which can show the present-all and
	/// ask-for-all areas, and SaveCurrent, which takes goods from MallCartParam.CartGoods and buys
	/// with mode 1.
	/// </summary>
	public enum CartType
	{
		Default,
		SaveCurrent,
		MyWish,
		InfoCard,
		Chat,
		ItemBag,
		ITEM,
		VIP,
		Item,
		Other,
		Bill,
		QuickOrder,
		SearchView,
		CT_Mall,
		CT_AD,
		CART_WISH,
		PackageType,
		ReSignCard,
		TimeEgg,
		ChatBubbleCart
	}

	[SerializeField]
	private Camera m_MainCamera;

	[SerializeField]
	private GameObject prefabCartGoods;

	[SerializeField]
	private UIDraggablePanel cartGoodsPanel;

	[SerializeField]
	private UISimpleGrid cartGrid;

	[SerializeField]
	private UILabel totalOrgPrice;

	[SerializeField]
	private UILabel totalActPrice;

	[SerializeField]
	private GoodsPresent presentCtl;

	[SerializeField]
	private GoodsPresent askForCtl;

	[SerializeField]
	private GameObject presentAll;

	[SerializeField]
	private GameObject askForAll;

	[SerializeField]
	private Transform m_NewGuidePayDock;

	[SerializeField]
	private Transform m_NewGuidePayTL;

	[SerializeField]
	private Transform m_NewGuidePayBR;

	[SerializeField]
	private UISprite m_iconActualMB;

	[SerializeField]
	private UISprite m_iconActualMBbind;

	[SerializeField]
	private UISprite m_iconActualGlodCoin;

	[SerializeField]
	private UISprite m_iconOriginalMB;

	[SerializeField]
	private UISprite m_iconOriginalMBbind;

	[SerializeField]
	private UISprite m_iconOriginalGlodCoin;

	[SerializeField]
	private UIImageButton m_BtnPresentAll;

	[SerializeField]
	private UIImageButton m_BtnAskForOnly;

	[SerializeField]
	private UIImageButton m_BtnAskFor;

	private CartType cartType;

	/// <summary>
	/// Sum of undiscounted prices shown as the original total; Calculate decides per row which
	/// price goes in.
	/// </summary>
	private CartUnit.GoodsPrice totalOriginPrice;

	/// <summary>
	/// Sum of the prices actually charged; PayOff and the present and ask-for panels read it.
	/// </summary>
	private CartUnit.GoodsPrice totalActualPrice;

	private MallCartParam cartParam;

	/// <summary>
	/// Goods shown in the cart, keyed by goods id, with precious goods filtered out; cartGoodsUnits
	/// uses the same keys.
	/// </summary>
	private Dictionary<uint, MallGood> shoppingCartGoods = new Dictionary<uint, MallGood>();

	private Dictionary<uint, CartUnit> cartGoodsUnits = new Dictionary<uint, CartUnit>();

	private List<string> m_IconNameList = new List<string>();

	/// <summary>
	/// Number of rows whose SellIndex is 100, recounted by Calculate; a nonzero count disables
	/// present and ask-for and adds experience checks to paying.
	/// </summary>
	private int m_ExperienceCount;

	public override void OnShowWnd(WndData wndData)
	{
		this.m_IconNameList.Clear();
		this.cartParam = (MallCartParam)wndData.ExData;
		// When the catalogue is not loaded, the grid stays empty until the server answers and
		// OnGetGoodsResult calls InitGoods with the same cartParam.
		if (!MallGoodsData.IsGoodsLoaded)
		{
			this.RequestMallGoods();
		}
		else
		{
			this.InitGoods(this.cartParam);
		}
		this.ShowNewGuideArrow();
		base.OnShowWnd(wndData);
	}

	public override void OnHideWnd()
	{
		this.HideNewGuideArrow();
		base.OnHideWnd();
	}

	public void InitGoods(MallCartParam cartData)
	{
		// Does nothing while the catalogue is unloaded; OnGetGoodsResult calls it again once the
		// catalogue arrives.
		if (MallGoodsData.IsGoodsLoaded)
		{
			if (cartData.CartType == CartType.SaveCurrent)
			{
				this.InitGoods(cartData.CartGoods, cartData.CartType);
			}
			else
			{
				this.InitGoods(MallCartData.Data, cartData.CartType);
			}
		}
	}

	private void InitGoods(Dictionary<uint, MallGood> cartGoods, CartType ct)
	{
		// The source is copied first because DeleteCartGoods and ReinitCartData pass
		// shoppingCartGoods itself, which is cleared on the next line and would otherwise leave
		// nothing to enumerate.
		Dictionary<uint, MallGood> dictionary = new Dictionary<uint, MallGood>(cartGoods);
		this.shoppingCartGoods.Clear();
		bool flag = false;
		Dictionary<uint, MallGood>.Enumerator enumerator = dictionary.GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<uint, MallGood> current = enumerator.Current;
			// Precious goods are dropped from the cart, and a single tip is shown after the loop
			// however many were dropped.
			if (current.Value.IsPrecious)
			{
				flag = true;
			}
			else
			{
				this.shoppingCartGoods.Add(current.Key, current.Value);
				// m_IconNameList is only appended to here; it is emptied in OnShowWnd and
				// ReleaseAllAtlas.
				this.m_IconNameList.Add(current.Value.m_ItemInfo.m_strIcon);
			}
		}
		if (flag)
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mall_CanNotAddPreciousGoodsInCart"), null);
		}
		this.cartType = ct;
		// Clear destroys the old rows and empties cartGoodsUnits, so the Add below cannot meet a
		// key left over from an earlier build.
		this.Clear();
		// Present-all and ask-for-all are shown only for Default carts while the HideForIos
		// function switch is off.
		if (this.cartType == CartType.Default && !SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
		{
			this.presentAll.SetActive(true);
			this.askForAll.SetActive(true);
		}
		else
		{
			this.presentAll.SetActive(false);
			this.askForAll.SetActive(false);
		}
		bool showExpUse = false;
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		// Rows offer experience use only when the main player holds at least one item of the
		// configured experience card id.
		if (mainPlayer != null && mainPlayer.RoleItem.GetAllItemTotalCount(SystemManager.SysMgr.m_ExperienceCard) > 0u)
		{
			showExpUse = true;
		}
		using (Dictionary<uint, MallGood>.KeyCollection.Enumerator enumerator2 = this.shoppingCartGoods.Keys.GetEnumerator())
		{
			while (enumerator2.MoveNext())
			{
				uint current2 = enumerator2.Current;
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.prefabCartGoods);
				this.cartGrid.AddItemToGrid(gameObject);
				CartUnit component = gameObject.GetComponent<CartUnit>();
				this.cartGoodsUnits.Add(current2, component);
				component.Init(this.shoppingCartGoods[current2], showExpUse);
			}
		}
		// Totals are computed after every row is built, because Calculate reads only
		// cartGoodsUnits.
		this.Calculate();
		this.cartGoodsPanel.ResetPosition();
	}

	/// <summary>
	/// goodsId must be a key of cartGoodsUnits, or the indexer throws. The good is removed from the
	/// rows, MallCartData and shoppingCartGoods, then the whole grid is rebuilt, which also
	/// recomputes the totals.
	/// </summary>
	public void DeleteCartGoods(uint goodsId)
	{
		UnityEngine.Object.Destroy(this.cartGoodsUnits[goodsId].gameObject);
		this.cartGoodsUnits.Remove(goodsId);
		MallCartData.Remove(goodsId);
		this.shoppingCartGoods.Remove(goodsId);
		this.InitGoods(this.shoppingCartGoods, this.cartType);
	}

	/// <summary>
	/// Rebuilds both totals from zero on each call. A row adds its OriginGoodsPrice to the original
	/// total only when that price is marked IsRebate, otherwise its actual price. For example, a
	/// rebated row worth 100 charging 80 adds 100 and 80, while an unrebated row of 50 adds 50 to
	/// both.
	/// </summary>
	public void Calculate()
	{
		this.totalOriginPrice = new CartUnit.GoodsPrice();
		this.totalActualPrice = new CartUnit.GoodsPrice();
		this.m_ExperienceCount = 0;
		Dictionary<uint, CartUnit>.ValueCollection.Enumerator enumerator = this.cartGoodsUnits.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			CartUnit current = enumerator.Current;
			this.totalOriginPrice += ((!current.OriginGoodsPrice.IsRebate) ? current.ActualGoodsPrice : current.OriginGoodsPrice);
			this.totalActualPrice += current.ActualGoodsPrice;
			if (current.SellIndex == 100u)
			{
				this.m_ExperienceCount++;
			}
		}
		this.SetBtnState(this.m_ExperienceCount == 0);
		this.totalOriginPrice.ToText(this.totalOrgPrice, this.totalOrgPrice.font, this.m_iconOriginalMB, this.m_iconOriginalMBbind, this.m_iconOriginalGlodCoin, 1.5f);
		this.totalActualPrice.ToText(this.totalActPrice, this.totalActPrice.font, this.m_iconActualMB, this.m_iconActualMBbind, this.m_iconActualGlodCoin, 1.5f);
	}

	/// <summary>
	/// Closes the cart after a finished purchase, present or ask-for; each caller clears
	/// MallCartData separately.
	/// </summary>
	public void PayOffResult()
	{
		this.OnClickClose();
	}

	/// <summary>
	/// Registers the server-result handlers; the answers to RequestMallGoods, paying, ask-for,
	/// present and catalogue updates all arrive through them.
	/// </summary>
	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, new NetMsgProcessor(this.OnGetGoodsResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BUYRESULT, new NetMsgProcessor(this.OnBuyResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_ASKFORRESULT, new NetMsgProcessor(this.OnAskForResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_SENDRESULT, new NetMsgProcessor(this.OnSendResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_ALL_GOODS, new NetMsgProcessor(this.OnCartDataChanged));
	}

	private void RequestMallGoods()
	{
		GameMsg_C2S_MallGoodsInfo gameMsg_C2S_MallGoodsInfo = new GameMsg_C2S_MallGoodsInfo();
		gameMsg_C2S_MallGoodsInfo.nGoodType = 0;
		NetworkMgr.SendMsg(gameMsg_C2S_MallGoodsInfo);
		// Shows the wait indicator until the goods result message arrives.
		MsgWaitControl.StartWaiting(new GameMsgType[]
		{
			GameMsgType.MSG_S2C_MALL_GETGOODSRESULT
		});
	}

	/// <summary>
	/// Resets the rows and totals without touching shoppingCartGoods, so InitGoods can rebuild from
	/// it.
	/// </summary>
	private void Clear()
	{
		this.cartGoodsUnits.Clear();
		this.cartGrid.DestoryItems();
		this.totalOriginPrice = new CartUnit.GoodsPrice();
		this.totalActualPrice = new CartUnit.GoodsPrice();
		this.totalActPrice.text = string.Empty;
		this.totalOrgPrice.text = string.Empty;
	}

	/// <summary>
	/// Releases each row's texture. It must run before Clear, which empties the cartGoodsUnits that
	/// this loop walks.
	/// </summary>
	private void ReleaseAllAtlas()
	{
		Dictionary<uint, CartUnit>.Enumerator enumerator = this.cartGoodsUnits.GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<uint, CartUnit> current = enumerator.Current;
			current.Value.ReleaseCartTexture();
		}
		this.m_IconNameList.Clear();
	}

	private void OnClickClose()
	{
		this.ReleaseAllAtlas();
		this.Clear();
		UIMgr.HideUI(UIFlag.UI_MallCart);
		// Broadcasts NewGuide_ShowGuideArrow after hiding the cart; the broadcast is sent even
		// when nobody listens.
		Messenger.Broadcast("NewGuide_ShowGuideArrow", MessengerMode.DONT_REQUIRE_LISTENER);
	}

	private void OnClickAskFor()
	{
		this.askForCtl.Activate();
		// The ask-for panel fills as a coroutine run on this component, receiving the current
		// goods and the actual total.
		base.StartCoroutine(this.askForCtl.InitGoods(this.shoppingCartGoods, this.totalActualPrice));
	}

	/// <summary>
	/// The ask-for panel's send: the role named is asked to buy the cart's goods. An empty name sends
	/// nothing.
	/// </summary>
	private void OnClickAskForSend()
	{
		if (this.askForCtl.RoleName.Length == 0)
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_AskFor_EmptyName"), null);
			return;
		}
		GameMsg_C2S_MallAskFor msg = new GameMsg_C2S_MallAskFor();
		msg.strDestRoleName = this.askForCtl.RoleName;
		msg.strInfo = this.askForCtl.LeaveMessage;
		foreach (MallGood goods in this.askForCtl.Goods)
		{
			// Each good is converted with MallUtil.TransGoodToPeddle. The panel's own goods list,
			// not shoppingCartGoods, decides what is sent.
			msg.m_listGoods.Add(MallUtil.TransGoodToPeddle(goods));
		}
		NetworkMgr.SendMsg(msg);
		MsgWaitControl.StartWaiting(new GameMsgType[]
		{
			GameMsgType.MSG_S2C_MALL_ASKFORRESULT
		});
	}

	private void OnClickPresent()
	{
		this.presentCtl.Activate();
		base.StartCoroutine(this.presentCtl.InitGoods(this.shoppingCartGoods, this.totalActualPrice));
		// The present panel fills the same way as ask-for, and a tip box is shown alongside it.
		TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_Present_Avoid_Responsibility"), null);
	}

	/// <summary>
	/// Checks run in order: empty cart, then experience-card limits, then a yes/no confirm whose
	/// yes calls PayOff.
	/// </summary>
	private void OnClickPay()
	{
		if (this.cartGoodsUnits.Count == 0)
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_EmptyCart"), null);
		}
		else if (this.m_ExperienceCount > 0)
		{
			// Example: with 2 uses already spent, 2 experience rows and a maximum of 3, 2 + 2 > 3,
			// so paying is refused and the tip shows the maximum.
			if (ExperienceData.m_ExperienceCardInfo.m_HasUsedTime + this.m_ExperienceCount > SystemManager.SysMgr.m_ExperienceMaxUsedTime)
			{
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_ExperienceOver", new string[]
				{
					string.Empty,
					SystemManager.SysMgr.m_ExperienceMaxUsedTime.ToString()
				}), null);
			}
			else
			{
				int num = 0;
				StringBuilder stringBuilder = new StringBuilder();
				using (Dictionary<uint, CartUnit>.ValueCollection.Enumerator enumerator = this.cartGoodsUnits.Values.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						CartUnit current = enumerator.Current;
						// Collects the names of experience rows whose goods id was already used.
						// The All_Comma tip text is placed before every name except the first.
						if (current.SellIndex == 100u && ExperienceData.m_ExperienceCardInfo.HasUsedItem(current.GoodsId))
						{
							if (num != 0)
							{
								stringBuilder.Append(SystemTips.GetTipsContent("All_Comma"));
							}
							stringBuilder.Append(current.itemInfo.m_strName);
							num++;
						}
					}
				}
				// Any repeat blocks paying and lists the names; with none, the normal confirm
				// follows.
				if (num > 0)
				{
					TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_ExperienceRepeatTips", new string[]
					{
						string.Empty,
						stringBuilder.ToString()
					}), null);
				}
				else
				{
					TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_SurePaying"), new CallBKNoData(this.PayOff), null);
				}
			}
		}
		else
		{
			TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_SurePaying"), new CallBKNoData(this.PayOff), null);
		}
	}

	/// <summary>
	/// Decides whether the wallet covers totalActualPrice in three currencies: Pt, PtBind and
	/// Money, priced PriceM, PriceMbind and PriceG. Pt can cover shortfalls in the other two, and
	/// PtBind can cover a Money shortfall. Nothing covers a Pt shortfall: if ptLeft is negative,
	/// the player is asked to recharge.
	/// </summary>
	private void PayOff()
	{
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if (mainPlayer == null)
		{
			Debug.LogError("CartControl PayOff, NewPlayer can not be null.");
			return;
		}
		uint pt = mainPlayer.RoleAttr.Pt;
		uint ptBind = mainPlayer.RoleAttr.PtBind;
		uint money = mainPlayer.RoleAttr.Money;
		uint priceM = this.totalActualPrice.PriceM;
		uint priceMbind = this.totalActualPrice.PriceMbind;
		uint priceG = this.totalActualPrice.PriceG;
		uint payPt = priceM;
		uint payPtBind = priceMbind;
		uint payMoney = priceG;
		bool canPay = false;
		// Each left value is a balance minus its price; a negative one is the shortfall that other
		// currencies must cover.
		int ptLeft = (int)(pt - priceM);
		int ptBindLeft = (int)(ptBind - priceMbind);
		int moneyLeft = (int)(money - priceG);
		if (ptLeft >= 0)
		{
			if (ptBindLeft >= 0)
			{
				if (moneyLeft >= 0)
				{
					canPay = true;
				}
				else if (ptLeft + ptBindLeft + moneyLeft >= 0)
				{
					// Money is short, so all of it is spent and the rest goes to PtBind, spilling
					// into Pt when PtBind's surplus is too small. Example: Pt 100, PtBind 10,
					// Money 5 against prices 20, 5, 15 gives lefts 80, 5 and -10. PtBind pays all
					// 10 and Pt pays 20 + 10 - 5 = 25, so 25 + 10 + 5 = 40 matches the prices.
					canPay = true;
					payMoney = money;
					if (ptBindLeft + moneyLeft >= 0)
					{
						payPtBind = priceMbind + priceG - money;
					}
					else
					{
						payPtBind = ptBind;
						payPt = priceM + (priceG - money) - (ptBind - priceMbind);
					}
				}
			}
			else if (ptLeft + ptBindLeft >= 0)
			{
				// PtBind is short, so all PtBind is spent and Pt takes the rest of that price,
				// plus the Money shortfall when Money is short too.
				if (moneyLeft >= 0)
				{
					canPay = true;
					payPtBind = ptBind;
					payPt = priceM + priceMbind - ptBind;
				}
				else if (ptLeft + ptBindLeft + moneyLeft >= 0)
				{
					canPay = true;
					payMoney = money;
					payPtBind = ptBind;
					payPt = priceM + (priceMbind - ptBind) + (priceG - money);
				}
			}
		}
		if (!canPay)
		{
			this.QueryWhetherNeedCharge();
			return;
		}
		// When every balance covers its own price, buying proceeds without a second prompt.
		if (moneyLeft >= 0 && ptBindLeft >= 0 && ptLeft >= 0)
		{
			this.OnBuyGoods();
		}
		else
		{
			// Otherwise a confirm lists each nonzero amount to be paid per currency. The tip key
			// depends on which of Money and PtBind were short by their own left values, and yes
			// calls OnBuyGoods.
			string str = (payPt <= 0u) ? string.Empty : SystemTips.GetTipsContent("Goods_Pay_Show_MB", new string[]
			{
				string.Empty,
				payPt.ToString()
			});
			string str2 = (payPtBind <= 0u) ? string.Empty : SystemTips.GetTipsContent("Goods_Pay_Show_MBbind", new string[]
			{
				string.Empty,
				payPtBind.ToString()
			});
			str += str2;
			string str3 = (payMoney <= 0u) ? string.Empty : SystemTips.GetTipsContent("Goods_Pay_Show_Glod", new string[]
			{
				string.Empty,
				payMoney.ToString()
			});
			str += str3;
			if (moneyLeft < 0 && ptBindLeft < 0)
			{
				TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_Pay_Extra_GlodMbind", new string[]
				{
					string.Empty,
					str
				}), new CallBKNoData(this.OnBuyGoods), null);
			}
			else if (moneyLeft < 0 && ptBindLeft >= 0)
			{
				TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_Pay_Extra_Glod", new string[]
				{
					string.Empty,
					str
				}), new CallBKNoData(this.OnBuyGoods), null);
			}
			else if (moneyLeft >= 0 && ptBindLeft < 0)
			{
				TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_Pay_Extra_Mbind", new string[]
				{
					string.Empty,
					str
				}), new CallBKNoData(this.OnBuyGoods), null);
			}
			else
			{
				Debug.LogError("invalidate cart pay type." + ptLeft + "," + ptBindLeft + "," + moneyLeft);
			}
		}
	}

	/// <summary>
	/// Runs when the success tip is dismissed: it closes the cart, then empties MallCartData.
	/// </summary>
	private void PaySuccess()
	{
		this.PayOffResult();
		MallCartData.Clear();
	}

	/// <summary>
	/// Bills every good in shoppingCartGoods; the second OnBuy argument is 1 for SaveCurrent carts
	/// and 0 for all others.
	/// </summary>
	private void OnBuyGoods()
	{
		GoodsBill goodsBill = new GoodsBill();
		using (Dictionary<uint, MallGood>.ValueCollection.Enumerator enumerator = this.shoppingCartGoods.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				MallGood goods = enumerator.Current;
				goodsBill.Add(goods);
			}
		}
		if (this.cartType == CartType.SaveCurrent)
		{
			MallUtil.OnBuy(goodsBill, 1);
		}
		else
		{
			MallUtil.OnBuy(goodsBill, 0);
		}
	}

	private void OnGetGoodsResult(GameMsgBase msg)
	{
		this.InitGoods(this.cartParam);
	}

	private void OnBuyResult(GameMsgBase msg)
	{
		// nResult 0 shows success and sends the UF_BuyItem quest event, 4 asks whether to
		// recharge, and any other value shows strReturn looked up as a tip key.
		GameMsg_S2C_MallMallBuyResult gameMsg_S2C_MallMallBuyResult = (GameMsg_S2C_MallMallBuyResult)msg;
		if (gameMsg_S2C_MallMallBuyResult.nResult == 0)
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_Pay_OK"), new CallBKNoData(this.PaySuccess));
			Messenger<uint>.Broadcast("QuestFunction", (uint)LoveDance.Client.Data.Quest.CompleteUseFunction.UF_BuyItem, MessengerMode.DONT_REQUIRE_LISTENER);
		}
		else if (gameMsg_S2C_MallMallBuyResult.nResult == 4)
		{
			this.QueryWhetherNeedCharge();
		}
		else
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(gameMsg_S2C_MallMallBuyResult.strReturn), null);
		}
	}

	private void OnAskForResult(GameMsgBase msg)
	{
		GameMsg_S2C_MallMallAskForResult gameMsg_S2C_MallMallAskForResult = (GameMsg_S2C_MallMallAskForResult)msg;
		// On success the panel is notified, the cart closes and MallCartData is emptied; the
		// server's strReturn tip is shown in every case.
		if (gameMsg_S2C_MallMallAskForResult.nResult == 0)
		{
			this.askForCtl.SendResult();
			this.PayOffResult();
			MallCartData.Clear();
		}
		TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(gameMsg_S2C_MallMallAskForResult.strReturn), null);
	}

	private void OnSendResult(GameMsgBase msg)
	{
		// Handled the same way as OnAskForResult, but for the present panel.
		GameMsg_S2C_MallMallSendResult gameMsg_S2C_MallMallSendResult = (GameMsg_S2C_MallMallSendResult)msg;
		if (gameMsg_S2C_MallMallSendResult.nResult == 0)
		{
			this.presentCtl.SendResult();
			this.PayOffResult();
			MallCartData.Clear();
		}
		TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(gameMsg_S2C_MallMallSendResult.strReturn), null);
	}

	private void QueryWhetherNeedCharge()
	{
		string tipsContent = SystemTips.GetTipsContent("Goods_AskForCharge");
		string tipsContent2 = SystemTips.GetTipsContent("All_Recharge");
		TipsBoxMgr.ShowYesNoTipsBox(tipsContent, tipsContent2, new CallBKNoData(this.AskForCharge), null);
	}

	private void AskForCharge()
	{
		// Recharge opens only when both the Recharge function switch and the system setting allow
		// it.
		if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
		{
			MainLogic.RequestRecharge();
		}
		else
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"), null);
		}
	}

	/// <summary>
	/// Replaces MallCartData with itemList in order and opens the cart synchronously. CartGoods is
	/// not set, so the goods are read from MallCartData.Data.
	/// </summary>
	public static void CallMallCart(CartType type, List<uint> itemList)
	{
		MallCartData.Clear();
		int count = itemList.Count;
		for (int i = 0; i < count; i++)
		{
			MallCartData.Add(itemList[i]);
		}
		MallCartParam mallCartParam = new MallCartParam();
		mallCartParam.CartType = type;
		UIMgr.ShowUISync(UIFlag.UI_MallCart, mallCartParam);
	}

	public void OnCartDataChanged(GameMsgBase msg)
	{
		GameMsg_S2C_AllMallGoodsInfo gameMsg_S2C_AllMallGoodsInfo = (GameMsg_S2C_AllMallGoodsInfo)msg;
		// The catalogue arrives in pieces, and the cart is checked only once the piece whose index
		// equals the total is in.
		if (gameMsg_S2C_AllMallGoodsInfo.m_CurrentIndex == gameMsg_S2C_AllMallGoodsInfo.m_Total)
		{
			List<uint> removedIds = new List<uint>();
			List<MallGood> changedGoods = new List<MallGood>();
			MallGood mallGoods = null;
			string removedNames = string.Empty;
			string changedNames = string.Empty;
			Dictionary<uint, MallGood>.Enumerator enumerator = this.shoppingCartGoods.GetEnumerator();
			// Goods missing from the new catalogue are collected as removed, and goods that differ
			// as changed. They go into lists because shoppingCartGoods cannot be modified while it
			// is being enumerated.
			while (enumerator.MoveNext())
			{
				KeyValuePair<uint, MallGood> current = enumerator.Current;
				mallGoods = MallGoodsData.GetMallGoods(current.Key);
				if (mallGoods == null)
				{
					removedIds.Add(current.Key);
					if (current.Value != null && current.Value.m_ItemInfo != null)
					{
						// Each name gets a trailing comma, which the Substring calls below trim,
						// so "A,B," becomes "A,B".
						removedNames = removedNames + current.Value.m_ItemInfo.m_strName + ",";
					}
				}
				else if (!mallGoods.IsGoodsUnchanged(current.Value))
				{
					changedGoods.Add(mallGoods);
					if (current.Value != null && current.Value.m_ItemInfo != null)
					{
						changedNames = changedNames + current.Value.m_ItemInfo.m_strName + ",";
					}
				}
			}
			if (removedIds.Count == 0 && changedGoods.Count == 0)
			{
				this.ProcRefreshCartData();
			}
			else
			{
				string message = string.Empty;
				if (removedIds.Count > 0)
				{
					message = message + SystemTips.GetTipsContent("Goods_HotUpdate_Cart_Remove", new string[]
					{
						string.Empty,
						removedNames.Substring(0, removedNames.Length - 1)
					}) + "\n";
				}
				if (changedGoods.Count > 0)
				{
					message = message + SystemTips.GetTipsContent("Goods_HotUpdate_Cart_Update", new string[]
					{
						string.Empty,
						changedNames.Substring(0, changedNames.Length - 1)
					}) + "\n";
				}
				// The dictionary is patched right after the tip is shown, but the rows are rebuilt
				// only when the player presses OK, through ProcRefreshCartData.
				TipsBoxMgr.ShowOKTipsBox(message + SystemTips.GetTipsContent("Goods_HotUpdate_Cart_Tip"), new CallBKNoData(this.ProcRefreshCartData));
				if (this.shoppingCartGoods != null)
				{
					int count = removedIds.Count;
					for (int i = 0; i < count; i++)
					{
						this.shoppingCartGoods.Remove(removedIds[i]);
					}
					int count2 = changedGoods.Count;
					for (int i = 0; i < count2; i++)
					{
						MallGood mallGood = changedGoods[i];
						if (mallGood != null)
						{
							this.shoppingCartGoods[mallGood.m_nType] = mallGood;
						}
						else
						{
							Debug.LogError("CartControl OnCartDataChanged failed.MallGood can not be null.");
						}
					}
				}
			}
		}
	}

	private void ProcRefreshCartData()
	{
		base.StartCoroutine(this.ReinitCartData());
	}

	/// <summary>
	/// Rebuilds the rows, waits two frames, then refills whichever of the ask-for and present
	/// panels is active with the updated goods and total. The panels' coroutines are stepped by
	/// hand, one MoveNext per frame, so whatever they yield counts as a single frame.
	/// </summary>
	private IEnumerator ReinitCartData()
	{
		this.InitGoods(this.shoppingCartGoods, this.cartType);
		yield return null;
		yield return null;
		if (this.askForCtl != null && this.askForCtl.gameObject.activeInHierarchy)
		{
			IEnumerator itor = this.askForCtl.InitGoods(this.shoppingCartGoods, this.totalActualPrice);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
		if (this.presentCtl != null && this.presentCtl.gameObject.activeInHierarchy)
		{
			IEnumerator itor = this.presentCtl.InitGoods(this.shoppingCartGoods, this.totalActualPrice);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
		yield break;
	}

	private void ShowNewGuideArrow()
	{
		// The arrow is attached only when the cart was opened from a mall control in guide mode at
		// the GuideMall step. In blocking mode, the pay area's corners are also passed, converted
		// to screen space through m_MainCamera.
		if (this.cartParam != null && this.cartParam.UIMallCtl != null && this.cartParam.UIMallCtl.InGuide && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
		{
			if (NewGuideData.m_GuideBlocking)
			{
				Vector3 tl = this.m_MainCamera.WorldToScreenPoint(this.m_NewGuidePayTL.position);
				Vector3 br = this.m_MainCamera.WorldToScreenPoint(this.m_NewGuidePayBR.position);
				DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(this.m_NewGuidePayDock, GuideArrow.GuideArrowDir.T2B, tl, br);
			}
			else
			{
				DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(this.m_NewGuidePayDock, GuideArrow.GuideArrowDir.T2B);
			}
		}
	}

	private void HideNewGuideArrow()
	{
		// Detaches under the same condition that ShowNewGuideArrow checks.
		if (this.cartParam != null && this.cartParam.UIMallCtl != null && this.cartParam.UIMallCtl.InGuide && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
		{
			DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
		}
	}

	/// <summary>
	/// Enables or disables the three present and ask-for buttons together; Calculate passes false
	/// whenever the cart holds any experience row.
	/// </summary>
	private void SetBtnState(bool isActive)
	{
		this.m_BtnPresentAll.isEnabled = isActive;
		this.m_BtnAskForOnly.isEnabled = isActive;
		this.m_BtnAskFor.isEnabled = isActive;
	}
}
