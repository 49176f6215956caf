/*
 * Drives the limited-edition mall panel: it shows balances, the sale title and a countdown, sends
 * page, search and buy requests through m_Control, and fills page cells when results come back. A
 * page cell asks for data through RequestSearch, which remembers that cell in m_RequestUnit.
 * ShowLimitedEditionPage or ShowLimitedEditionSearchPage then start InitList, which waits until
 * InitLimitedEdition has run before handing the items to that cell. Buying goes through two yes/no
 * boxes: RequestBuyItem confirms the price, DoBuyItem checks balances and may cover a shortfall
 * from other currencies, and DoBuy sends the request. Update drives the countdown text and the
 * clamping of the page input each frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Data.StaticData;

using GameData = LoveDance.Client.Data;

public class MallSpecialUI_LimitedEdition : MonoBehaviour
{
	[SerializeField]
	private MallSpecialUI_Control m_Control;
	[SerializeField]
	private MallSpecialUI_Search m_Search;
	[SerializeField]
	private MallSpecialUI_LimitedEditionList m_LimitedEditionList;

	[SerializeField]
	private UILabel m_Title;
	[SerializeField]
	private UILabel m_CountDown;
	[SerializeField]
	private UILabel m_Page;
	[SerializeField]
	private UIInput m_InputPage;
	[SerializeField]
	private UIImageButton m_SearchBtn;
	[SerializeField]
	private UIImageButton m_CancelSearchBtn;

	[SerializeField]
	private UILabel		m_MCount;
	[SerializeField]
	private UILabel		m_BMCount;

	/// <summary>
	/// Passed to the list's grid setup in InitLimitedEdition, which sets it back to 2 each time.
	/// </summary>
	int m_PageCount = 2;
	String m_SearchKeywords = String.Empty;
	[SerializeField]
	private UILabel		m_GoldCount;
	/// <summary>
	/// Set by CheckCountDown; while true, Update rewrites the countdown label every frame.
	/// </summary>
	private bool		m_NeedCountDown;

	/// <summary>
	/// True while the list shows search results; page jumps reuse this flag and m_SearchKeywords so
	/// they stay within the search.
	/// </summary>
	private bool		m_IsSearching;
	/// <summary>
	/// True between OnStartInput and OnFinishInput, so Update can notice when the page field loses
	/// focus.
	/// </summary>
	private bool		m_IsInput;

	/// <summary>
	/// Items per page, copied from the last cell that requested data; it is zero until then, so
	/// callers fall back to 1.
	/// </summary>
	private int			m_PerPageCount;
	/// <summary>
	/// Page count from the last filled page, used to clamp the typed page number.
	/// </summary>
	private int			m_TotlePage;

	/// <summary>
	/// Set by InitLimitedEdition; InitList waits on it before filling a cell.
	/// </summary>
	private bool		m_ListInit;

	/// <summary>
	/// The cell waiting for page data; DestorySearch clears it when the cell hides, so page results
	/// that arrive afterwards have no cell to fill.
	/// </summary>
	private MallSpecialUI_LimitedEditionUnit m_RequestUnit;
	
	/// <summary>
	/// Resets the panel to its non-search state and rebuilds the list; CheckCountDown(false) leaves
	/// the countdown off until a page has loaded.
	/// </summary>
	public void InitLimitedEdition()
	{
		m_Title.text = MallSpecialData.m_LimitedEditionTitle;
		SetMoney();
		CheckCountDown(false);

		m_IsSearching		= false;
		m_SearchKeywords	= String.Empty;
		m_SearchBtn.gameObject.SetActive(true);
		m_CancelSearchBtn.gameObject.SetActive(false);

		m_PageCount = 2;
		m_LimitedEditionList.ReinitList(m_PageCount);
		m_ListInit = true;
	}

	public void SetMoney()
	{
		PlayerBase player	= CommonLogicData.MainPlayer;
		if (player != null)
		{
			// Pt, PtBind and Money are the three currencies that pay types 1, 4 and 3 draw on in
			// DoBuyItem.
			m_MCount.text		= player.RoleAttr.Pt.ToString();
			m_BMCount.text		= player.RoleAttr.PtBind.ToString();
			m_GoldCount.text	= player.RoleAttr.Money.ToString();
		}
	}
	
	#region Data Control

	/// <summary>
	/// Re-fetches the current page only once the list grid has been set up; it also runs when a
	/// coming-soon countdown reaches zero.
	/// </summary>
	public void RequestLimitedEditionCurPage()
	{
		if (m_LimitedEditionList.HasInit)
		{
			m_LimitedEditionList.RefreshCurrent();
		}
	}
	
	/// <summary>
	/// Called when a cell hides, so a late page result is not written into a cell that is no longer
	/// shown.
	/// </summary>
	public void DestorySearch(MallSpecialUI_LimitedEditionUnit leUnit)
	{
		m_RequestUnit = null;
	}
	
	/// <summary>
	/// Records the requesting cell and its page size, then asks for that cell's page, keeping the
	/// current search filter if one is active.
	/// </summary>
	public void RequestSearch(MallSpecialUI_LimitedEditionUnit leUnit)
	{
		m_RequestUnit		= leUnit;
		m_PerPageCount		= leUnit.LimitedEditionItemCount;
		m_Control.RequestLimitedEditionPage(m_IsSearching, m_SearchKeywords, leUnit.LimitedEditionPage, leUnit.LimitedEditionItemCount);
	}

	public void RequestSearchItem(String keywords)
	{
		// Falls back to one item per page if no cell has requested a page yet.
		int countPerPage	= (m_PerPageCount > 0) ? m_PerPageCount : 1;
		// A new search always starts from page 0.
		m_Control.RequestLimitedEditionPage(true, keywords, 0, countPerPage);
	}

	/// <summary>
	/// Shows the first confirmation. The pay-type text stays empty for any type other than 1, 4 or
	/// 3, and the buy details travel to DoBuyItem as the callback data.
	/// </summary>
	public void RequestBuyItem(ushort index, uint itemid, ushort count, int matune, uint price, byte paytype)
	{
		String itemName	= GameData.StaticData.ItemDataMgr.GetItemNameAndCount(itemid, count, matune);
		String payTips	= String.Empty;
		if (paytype == 1)
		{
			payTips		= GameData.Tips.SystemTips.GetTipsContent("SpecialMall_M");
		}
		else if (paytype == 4)
		{
			payTips		= GameData.Tips.SystemTips.GetTipsContent("SpecialMall_BM");
		}
		else if (paytype == 3)
		{
			payTips		= GameData.Tips.SystemTips.GetTipsContent("SpecialMall_Gold");
		}

		String comfirmStr	= GameData.Tips.SystemTips.GetTipsContent("SpecialMall_ConfirmBuy",
											new String[]{String.Empty, price.ToString(), payTips, itemName});
		MallSpecialBuyInfo info	= new MallSpecialBuyInfo();
		info.m_Index	= index;
		info.m_ItemID	= itemid;
		info.m_Price	= price;
		info.m_Paytype	= paytype;
		TipsBoxMgr.ShowYesNoTipsBox(comfirmStr, new CallBKWithData(DoBuyItem), info);
	}

	/// <summary>
	/// Checks whether the player can afford the item, first from the chosen currency and then by
	/// covering gaps from the others. A gold shortfall is covered first from bound points and then
	/// from points; a bound-point shortfall is covered only from points. A points shortfall is
	/// never covered and leads to QueryWhetherNeedCharge. If nothing is short the buy is sent at
	/// once; otherwise a second yes/no box lists what each currency will pay.
	/// </summary>
	private void DoBuyItem(object ob)
	{
	    PlayerBase player = CommonLogicData.MainPlayer;
		if (ob != null && player != null)
		{
			MallSpecialBuyInfo info	= (MallSpecialBuyInfo)ob;
			uint curMPoint			= player.RoleAttr.Pt;
			uint curMBindPoint		= player.RoleAttr.PtBind;
			uint curMoney			= player.RoleAttr.Money;

			uint buyMPoint		= 0;
			uint buyMBindPoint	= 0;
			uint buyMoney		= 0;
			if (info.m_Paytype == 1)
			{
				buyMPoint		= info.m_Price;
			}
			else if (info.m_Paytype == 4)
			{
				buyMBindPoint	= info.m_Price;
			}
			else if (info.m_Paytype == 3)
			{
				buyMoney		= info.m_Price;
			}

			uint showMPoint		= buyMPoint;
			uint showMBindPoint	= buyMBindPoint;
			uint showMoney		= buyMoney;
			bool canBuy			= false;
			// Casting the unsigned difference to int turns a shortfall into a negative number,
			// e.g. 30 - 100 becomes -70.
			int subM			= (int)(curMPoint - buyMPoint);
			int subBM			= (int)(curMBindPoint - buyMBindPoint);
			int subGold			= (int)(curMoney - buyMoney);
			if (subM >= 0)
			{
				if (subBM >= 0)
				{
					if (subGold >= 0)
					{
						canBuy	= true;
					}
					else
					{
						// Example: a gold price of 100 with 30 gold, 50 bound points and 200
						// points gives subGold -70 and a total of 180, so the buy can go ahead.
						if (subM + subBM + subGold >= 0)
						{
							canBuy		= true;
							showMoney	= curMoney;
							// In that example subBM + subGold is -20, so all 50 bound points are
							// used and the remaining 100 - 30 - 50 = 20 comes from points.
							if (subBM + subGold >= 0)
							{
								showMBindPoint	= buyMBindPoint + buyMoney - curMoney;
							}
							else
							{
								showMBindPoint	= curMBindPoint;
								showMPoint		= buyMPoint + (buyMoney - curMoney) - (curMBindPoint - buyMBindPoint);
							}
						}
					}
				}
				else
				{
					// Bound points are short here, so only points can make up the difference.
					if (subM + subBM >= 0)
					{
						if (subGold >= 0)
						{
							canBuy			= true;
							showMBindPoint	= curMBindPoint;
							showMPoint		= buyMPoint + buyMBindPoint - curMBindPoint;
						}
						else
						{
							if (subM + subBM + subGold >= 0)
							{
								canBuy			= true;
								showMoney		= curMoney;
								showMBindPoint	= curMBindPoint;
								showMPoint		= buyMPoint + (buyMBindPoint - curMBindPoint) + (buyMoney - curMoney);
							}
						}
					}
				}
			}

			if (!canBuy)
			{
				m_Control.QueryWhetherNeedCharge();
			}
			else
			{
				// When all three differences are non-negative the chosen currency alone pays, so
				// no second confirmation is needed.
				if (subGold >= 0 && subBM >= 0 && subM >= 0)
				{
					DoBuy(info);
				}
				else
				{
					// Builds the list of amounts to be spent from each currency, skipping any that
					// stay at zero.
					String content	= (showMPoint > 0) ?
						GameData.Tips.SystemTips.GetTipsContent("Goods_Pay_Show_MB", new String[]{String.Empty, showMPoint.ToString()}) : String.Empty;
					content			+= (showMBindPoint > 0) ?
						GameData.Tips.SystemTips.GetTipsContent("Goods_Pay_Show_MBbind", new String[]{String.Empty, showMBindPoint.ToString()}) : String.Empty;
					content			+= (showMoney > 0) ?
						GameData.Tips.SystemTips.GetTipsContent("Goods_Pay_Show_Glod", new String[]{String.Empty, showMoney.ToString()}) : String.Empty;
					String tip		= String.Empty;
					// The tip key names which currencies are drawn on beyond the chosen one;
					// points are never short on this path.
					if (subGold < 0 && subBM < 0)
					{
						tip			= GameData.Tips.SystemTips.GetTipsContent("Goods_Pay_Extra_GlodMbind", new String[]{String.Empty, content});
					}
					else if (subGold < 0 && subBM >= 0)
					{
						tip			= GameData.Tips.SystemTips.GetTipsContent("Goods_Pay_Extra_Glod", new String[]{String.Empty, content});
					}
					else if (subGold >= 0 && subBM < 0)
					{
						tip			= GameData.Tips.SystemTips.GetTipsContent("Goods_Pay_Extra_Mbind", new String[]{String.Empty, content});
					}
					TipsBoxMgr.ShowYesNoTipsBox(tip, new CallBKWithData(DoBuy), info);
				}
			}
		}
	}

	private void DoBuy(object ob)
	{
		MallSpecialBuyInfo info	= (MallSpecialBuyInfo)ob;
		m_Control.RequestLimitedEditionBuyItem(info.m_Index, info.m_ItemID);
	}
	
	/// <summary>
	/// Result of a normal page request: it leaves search mode before filling the waiting cell.
	/// </summary>
	public void ShowLimitedEditionPage(ushort page, ushort totle, List<LimitedEditionItem> itemList)
	{
		m_IsSearching		= false;
		m_SearchKeywords	= String.Empty;
		m_SearchBtn.gameObject.SetActive(true);
		m_CancelSearchBtn.gameObject.SetActive(false);

		if (m_RequestUnit != null)
		{
			StartCoroutine(InitList(page, totle, itemList));
		}
	}
	
	/// <summary>
	/// An empty search result only shows a tip and keeps the current list and search state; a
	/// non-empty one closes the search popup and switches to search mode.
	/// </summary>
	public void ShowLimitedEditionSearchPage(String keywords, ushort page, ushort totle, List<LimitedEditionItem> itemList)
	{
		if (itemList.Count > 0)
		{
			m_Search.gameObject.SetActive(false);
			m_IsSearching		= true;
			m_SearchKeywords	= keywords;
			m_SearchBtn.gameObject.SetActive(false);
			m_CancelSearchBtn.gameObject.SetActive(true);
			if (m_RequestUnit != null)
			{
				StartCoroutine(InitList(page, totle, itemList));
			}
		}
		else
		{
			String tips		= GameData.Tips.SystemTips.GetTipsContent("SpecialMall_SearchNull");
			TipsBoxMgr.ShowOKTipsBox(tips);
		}
	}

	/// <summary>
	/// Waits for the list to be set up, hands the items to the waiting cell, then updates the page
	/// label and starts the countdown.
	/// </summary>
	private IEnumerator InitList(ushort page, ushort totle, List<LimitedEditionItem> itemList)
	{
		while (!m_ListInit)
		{
			yield return null;
		}

		m_RequestUnit.InitLimitedEditions(page, totle, itemList);
		
		int totalCount		= (int)totle;
		int curPageCount	= m_RequestUnit.LimitedEditionItemCount;
		// Rounds up: 9 items at 4 per page give 3 pages, and no items give 0, which is raised to 1
		// below. The cell's Awake keeps its item count at least 1, so this never divides by zero.
		m_TotlePage			= totalCount % curPageCount == 0 ? totalCount / curPageCount : totalCount / curPageCount + 1;
		if (m_TotlePage == 0) m_TotlePage++;
		// Clamps a page past the end to the last page. The label counts from 1, so index 0 of 3
		// pages shows as page 1 of 3.
		if (page + 1 > m_TotlePage) page = (ushort)(m_TotlePage - 1);
		m_Page.text			= GameData.Tips.SystemTips.GetTipsContent("Lobby_Page", new String[]{String.Empty, (page + 1).ToString(), m_TotlePage.ToString()});
		m_InputPage.text	= String.Empty;

		// The countdown only starts once a page has loaded.
		CheckCountDown(true);
	}
	
	#endregion
	
	#region UI Event

	void OnClickCloseBtn()
	{
		m_Control.ShowEntrance();
	}
	
	void OnClickSearchBtn()
	{
		m_Search.gameObject.SetActive(true);
		m_Search.InitSearch(MallSpecialSearchType.LimitedEdition);
	}

	void OnClickCancelSearchBtn()
	{
		// Cancelling a search reloads page 0 of the unfiltered list.
		int countPerPage	= (m_PerPageCount > 0) ? m_PerPageCount : 1;
		m_Control.RequestLimitedEditionPage(false, String.Empty, 0, countPerPage);
	}

	void OnClickRefreshBtn()
	{
		if (m_LimitedEditionList.HasInit)
		{
			m_LimitedEditionList.RefreshCurrent();
		}
	}

	/// <summary>
	/// Jumps to the typed page, turning the 1-based number into the 0-based index the request uses,
	/// within the current search if one is active. Text that fails to convert is only logged and
	/// leaves curPage at 0.
	/// </summary>
	void OnClickGoToBtn()
	{
		if (!String.IsNullOrEmpty(m_InputPage.text))
		{
			int curPage	= 0;
			try
			{
				curPage	= System.Convert.ToInt32(m_InputPage.text);
			}
			catch (System.FormatException e)
			{
				UnityEngine.Debug.LogWarning("Pleas input number! " + e.ToString());
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogWarning(e.ToString());
			}
			
			int countPerPage	= (m_PerPageCount > 0) ? m_PerPageCount : 1;
			m_Control.RequestLimitedEditionPage(m_IsSearching, m_SearchKeywords, curPage - 1, countPerPage);
			m_InputPage.text	= String.Empty;
		}
	}

	void OnStartInput()
	{
		m_IsInput	= true;
	}

	/// <summary>
	/// Clamps the typed page to the range 1 to m_TotlePage once the field loses focus, and clears
	/// non-numeric text; for example, 7 with 3 pages becomes 3.
	/// </summary>
	void OnFinishInput()
	{
		m_IsInput	= false;
		
		int curPage;
		bool check	= int.TryParse(m_InputPage.text, out curPage);
		if (!check)
		{
			m_InputPage.text	= String.Empty;
			return;
		}

		if (curPage < 1)
		{
			curPage	= 1;
		}
		else if (curPage > m_TotlePage)
		{
			curPage	= m_TotlePage > 0 ? m_TotlePage : 1;
		}
		m_InputPage.text	= curPage.ToString();
	}

	#endregion
	
	/// <summary>
	/// States 1 and 2 run the countdown only when asked. State 3 and any other value stop it and
	/// show a fixed finished or not-open message.
	/// </summary>
	private void CheckCountDown(bool startCountDown)
	{
		if (MallSpecialData.m_LimitedEditionState == 1)
		{
			m_NeedCountDown		= startCountDown;
		}
		else if (MallSpecialData.m_LimitedEditionState == 2)
		{
			m_NeedCountDown		= startCountDown;
		}
		else if (MallSpecialData.m_LimitedEditionState == 3)
		{
			m_NeedCountDown		= false;
			m_CountDown.text	= GameData.Tips.SystemTips.GetTipsContent("SpecialMall_LimitedEditionFinish");
		}
		else
		{
			m_NeedCountDown		= false;
			m_CountDown.text	= GameData.Tips.SystemTips.GetTipsContent("SpecialMall_LimitedEditionNotOpen");
		}
	}
	
	/// <summary>
	/// Splits the remaining seconds, so 90061 gives 1 day, 1 hour, 1 minute and 1 second. With at
	/// least a day left the text shows days, hours and minutes, otherwise hours, minutes and
	/// seconds. States other than 1 and 2 leave the label unchanged.
	/// </summary>
	private void SetCountDownTime(float times)
	{
		if (times > 0)
		{
			int days	= (int)(times / 86400);
			int hours	= (int)((times % 86400) / 3600);
			int minutes	= (int)((times % 3600) / 60);
			int seconds	= (int)(times % 60);
			if (days > 0)
			{
				if (MallSpecialData.m_LimitedEditionState == 1)
				{
					m_CountDown.text	= GameData.Tips.SystemTips.GetTipsContent("SpecialMall_LimitedEditionComingSoonCD_1",
																			new String[]{String.Empty, days.ToString(), hours.ToString(), minutes.ToString()});
				}
				else if (MallSpecialData.m_LimitedEditionState == 2)
				{
					m_CountDown.text	= GameData.Tips.SystemTips.GetTipsContent("SpecialMall_LimitedEditionOnSaleCD_1",
																			new String[]{String.Empty, days.ToString(), hours.ToString(), minutes.ToString()});
				}
			}
			else
			{
				if (MallSpecialData.m_LimitedEditionState == 1)
				{
					m_CountDown.text	= GameData.Tips.SystemTips.GetTipsContent("SpecialMall_LimitedEditionComingSoonCD_2",
																			new String[]{String.Empty, hours.ToString(), minutes.ToString(), seconds.ToString()});
				}
				else if (MallSpecialData.m_LimitedEditionState == 2)
				{
					m_CountDown.text	= GameData.Tips.SystemTips.GetTipsContent("SpecialMall_LimitedEditionOnSaleCD_2",
																			new String[]{String.Empty, hours.ToString(), minutes.ToString(), seconds.ToString()});
				}
			}
		}
		else
		{
			// At zero the countdown stops, and in state 1 the current page is re-fetched.
			m_NeedCountDown		= false;
			if (MallSpecialData.m_LimitedEditionState == 1)
			{
				RequestLimitedEditionCurPage();
			}
		}
	}
	
	#region Unity

	/// <summary>
	/// Reads m_LimitedEditionCD each frame instead of keeping its own timer.
	/// </summary>
	void Update()
	{
		if (m_NeedCountDown)
		{
			SetCountDownTime(MallSpecialData.m_LimitedEditionCD);
		}

		// Treats loss of focus on the page field as the end of input.
		if (m_IsInput && !m_InputPage.selected)
		{
			OnFinishInput();
		}
	}

	#endregion
}
