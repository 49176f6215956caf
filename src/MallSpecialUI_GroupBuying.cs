/*
 * Drives the group-buying page of the special mall. It shows the player's balances, a sale
 * countdown, paged item lists and a keyword search, and it confirms purchases. List cells ask for
 * their page through RequestSearch, which remembers the asking cell and forwards a page request to
 * m_Control. The reply arrives in ShowGroupBuyingPage or ShowGroupBuyingSearchPage, and InitList
 * hands the items back to the remembered cell once InitGroupBuying has marked the list ready.
 * Buying passes through RequestBuyItem, DoBuyItem and DoBuy, with one or two yes/no boxes before
 * the request is sent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Logic;
using LoveDance.Client.Data;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Data.Tips;

public class MallSpecialUI_GroupBuying : MonoBehaviour
{
    [SerializeField]
    private MallSpecialUI_Control m_Control;

    [SerializeField]
    private MallSpecialUI_Search m_Search;

    [SerializeField]
    private MallSpecialUI_GroupBuyingList m_GroupBuyingList;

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
    private UILabel m_MCount;

    [SerializeField]
    private UILabel m_BMCount;

    [SerializeField]
    private UILabel m_GoldCount;

    /// <summary>
    /// Passed to ReinitList on every InitGroupBuying, but the list only uses it the first time,
    /// when the grid is built.
    /// </summary>
    private int m_PageCount = 2;
    
    /// <summary>
    /// Set by CheckCountDown and cleared when the countdown reaches zero; while it is true, Update
    /// redraws the countdown every frame.
    /// </summary>
    private bool m_NeedCountDown = false;
    
    /// <summary>
    /// True while the page-number input is being edited; Update uses it to notice lost focus and
    /// then validates the entry.
    /// </summary>
    private bool m_IsInput = false;

    /// <summary>
    /// Items per page of the last requesting cell. It stays 0 until the first request, so the
    /// callers below fall back to 1.
    /// </summary>
    private int m_PerPageCount = 0;

    /// <summary>
    /// Page count of the last shown list, at least 1 once InitList has run; OnFinishInput clamps
    /// typed pages to it.
    /// </summary>
    private int m_TotlePage = 0;

    /// <summary>
    /// Set by InitGroupBuying; InitList waits for it before filling a cell.
    /// </summary>
    private bool m_ListInit = false;

    /// <summary>
    /// Sent with every page request so that paging stays inside the current search. InitGroupBuying
    /// and ShowGroupBuyingPage clear it, and only a non-empty search reply sets it.
    /// </summary>
    private string m_SearchKeywords = string.Empty;

    /// <summary>
    /// The cell whose page request is outstanding; replies are drawn into it. DestorySearch clears
    /// it when a cell hides, and replies that arrive after that are not drawn.
    /// </summary>
    private MallSpecialUI_GroupBuyingUnit m_RequestUnit = null;

    private bool m_IsSearching = false;

    /// <summary>
    /// Resets the panel to normal paging with the live countdown off. CheckCountDown(false) only
    /// writes the fixed text for the finished or unopened states; the live countdown starts when
    /// the first list arrives in InitList.
    /// </summary>
    public void InitGroupBuying()
    {
        m_Title.text = MallSpecialData.m_GroupBuyingTitle;

        SetMoney();

        CheckCountDown(false);

        m_IsSearching = false;
        m_SearchKeywords = string.Empty;

        m_SearchBtn.gameObject.SetActive(true);
        m_CancelSearchBtn.gameObject.SetActive(false);
        m_PageCount = 2;
        m_GroupBuyingList.ReinitList(m_PageCount);
        m_ListInit = true;
    }

    /// <summary>
    /// With no main player, the labels keep their previous text.
    /// </summary>
    public void SetMoney()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if(null != player)
        {
            m_MCount.text = player.RoleAttr.Pt.ToString();
            m_BMCount.text = player.RoleAttr.PtBind.ToString();
            m_GoldCount.text = player.RoleAttr.Money.ToString();
        }
    }

    /// <summary>
    /// Asks the list to fetch its shown page again, and does nothing before ReinitList has built
    /// the grid. SetCountDownTime also calls it when a coming-soon countdown ends.
    /// </summary>
    public void RequestGroupBuyingCurPage()
    {
        if (m_GroupBuyingList.HasInit)
        {
            m_GroupBuyingList.RefreshCurrent();
        }
    }

    /// <summary>
    /// Clears the pending cell whichever cell is passed, so a reply that arrives later is not
    /// drawn.
    /// </summary>
    public void DestorySearch(MallSpecialUI_GroupBuyingUnit gbUnit)
    {
        m_RequestUnit = null;
    }

    /// <summary>
    /// The cell's index is the zero-based page and its item count is the page size; both are sent
    /// together with the current search state.
    /// </summary>
    public void RequestSearch(MallSpecialUI_GroupBuyingUnit gbUnit)
    {
        m_RequestUnit = gbUnit;
        m_PerPageCount = gbUnit.GroupBuyingItemCount;
        m_Control.RequestGroupBuyingPage(m_IsSearching, m_SearchKeywords, gbUnit.GroupBuyingPage, gbUnit.GroupBuyingItemCount);
    }

    /// <summary>
    /// Asks for the first page of results for new keywords, using the last known page size.
    /// </summary>
    public void RequestSearchItem(string keywords)
    {
        int perPageCount = m_PerPageCount > 0 ? m_PerPageCount : 1;
        m_Control.RequestGroupBuyingPage(true, keywords, 0, perPageCount);
    }

    /// <summary>
    /// Pay type 1 is named as M, 4 as bound M and 3 as gold; any other type leaves the currency
    /// name empty. A yes answer passes the buy info on to DoBuyItem.
    /// </summary>
    public void RequestBuyItem(ushort index, uint itemid, ushort count, int matune, uint price, byte paytype)
    {
        string itemName = ItemDataMgr.GetItemNameAndCount(itemid, count, matune);
        string payName = string.Empty;
        if (paytype == 1)
        {
            payName = SystemTips.GetTipsContent("SpecialMall_M");
        }
        else if (paytype == 4)
        {
            payName = SystemTips.GetTipsContent("SpecialMall_BM");
        }
        else if (paytype == 3)
        {
            payName = SystemTips.GetTipsContent("SpecialMall_Gold");
        }
        string content = SystemTips.GetTipsContent("SpecialMall_ConfirmBuy", new string[] { string.Empty, price.ToString(), payName, itemName });

        MallSpecialBuyInfo buyInfo = new MallSpecialBuyInfo();
        buyInfo.m_Index = index;
        buyInfo.m_ItemID = itemid;
        buyInfo.m_Price = price;
        buyInfo.m_Paytype = paytype;

        TipsBoxMgr.ShowYesNoTipsBox(content, DoBuyItem, buyInfo);
    }

    /// <summary>
    /// Checks whether the balances cover the price. A shortage of gold can be made up from bound M
    /// and then from M, and a shortage of bound M can be made up from M. A shortage of M cannot be
    /// covered and leads to QueryWhetherNeedCharge.
    /// </summary>
    private void DoBuyItem(object ob)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (null != ob && null != player)
        {
            MallSpecialBuyInfo buyInfo = (MallSpecialBuyInfo)ob;

            uint curPT = player.RoleAttr.Pt;
            uint curPTBind = player.RoleAttr.PtBind;
            uint curMoney = player.RoleAttr.Money;

            uint needPT = 0;
            uint needPTBind = 0;
            uint needMoney = 0;
            if (buyInfo.m_Paytype == 1)
            {
                needPT = buyInfo.m_Price;
            }
            else if (buyInfo.m_Paytype == 4)
            {
                needPTBind = buyInfo.m_Price;
            }
            else if (buyInfo.m_Paytype == 3)
            {
                needMoney = buyInfo.m_Price;
            }
            
            // These start as the plain price in each currency. The branches below rewrite them
            // into what each currency actually pays when another currency covers a shortfall.
            uint allPT = needPT;
            uint allPTBind = needPTBind;
            uint allMoney = needMoney;
            bool canConsume = false;

            // Signed differences: a negative value is the amount missing in that currency.
            int diffPT = (int)curPT - (int)needPT;
            int diffPTBind = (int)curPTBind - (int)needPTBind;
            int diffMoney = (int)curMoney - (int)needMoney;
            if (diffPT >= 0)
            {
                if (diffPTBind >= 0)
                {
                    if (diffMoney >= 0)
                    {
                        canConsume = true;
                    }
                    else if ((diffPT + diffPTBind + diffMoney) >= 0)
                    {
                        // Gold is short but the three balances together cover it. Example: price
                        // 100 gold with gold 30, bound M 50 and M 200 gives diffs of 200, 50 and
                        // -70. Bound M cannot cover the missing 70, so all 50 bound M is used and
                        // allPT = 0 + 70 - 50 = 20.
                        canConsume = true;
                        allMoney = curMoney;
                        if ((diffPTBind + diffMoney) >= 0)
                        {
                            allPTBind = needPTBind + needMoney - curMoney;
                        }
                        else
                        {
                            allPTBind = curPTBind;
                            allPT = needPT + (needMoney - curMoney) - (curPTBind - needPTBind);
                        }
                    }
                }
                else if ((diffPT + diffPTBind) >= 0)
                {
                    if (diffMoney >= 0)
                    {
                        // Bound M is short and M covers it. Example: price 100 bound M with bound
                        // M 40 and M 80 gives allPT = 0 + 100 - 40 = 60, so the buy takes 40 bound
                        // M and 60 M.
                        canConsume = true;
                        allPTBind = curPTBind;
                        allPT = needPT + needPTBind - curPTBind;
                    }
                    else if ((diffPT + diffPTBind + diffMoney) >= 0)
                    {
                        canConsume = true;
                        allMoney = curMoney;
                        allPTBind = curPTBind;
                        allPT = needPT + (needPTBind - curPTBind) + (needMoney - curMoney);
                    }
                }
            }

            // Either M is short, or the combined balances fall short of the price.
            if (!canConsume)
            {
                m_Control.QueryWhetherNeedCharge();
            }
            else
            {
                // Each balance covers its own share, so the buy is sent without a second prompt.
                if (diffMoney >= 0 && diffPTBind >= 0 && diffPT >= 0)
                {
                    DoBuy(buyInfo);
                }
                else
                {
                    // Lists the amount taken from each currency and leaves out zero amounts.
                    string showAllCost = ((allPT > 0) ? SystemTips.GetTipsContent("Goods_Pay_Show_MB", new string[] { string.Empty, allPT.ToString() }) : string.Empty)
                                         + ((allPTBind > 0) ? SystemTips.GetTipsContent("Goods_Pay_Show_MBbind", new string[] { string.Empty, allPTBind.ToString() }) : string.Empty)
                                         + ((allMoney > 0) ? SystemTips.GetTipsContent("Goods_Pay_Show_Glod", new string[] { string.Empty, allMoney.ToString() }) : string.Empty);

                    string tipsBody = string.Empty;
                    // M is known to be sufficient here, so these three branches cover every
                    // remaining case. The chosen text names the currencies being topped up.
                    if (diffMoney < 0 && diffPTBind < 0)
                    {
                        tipsBody = SystemTips.GetTipsContent("Goods_Pay_Extra_GlodMbind", new string[] { string.Empty, showAllCost });
                    }
                    else if (diffMoney < 0 && diffPTBind >= 0)
                    {
                        tipsBody = SystemTips.GetTipsContent("Goods_Pay_Extra_Glod", new string[] { string.Empty, showAllCost });
                    }
                    else if (diffMoney >= 0 && diffPTBind < 0)
                    {
                        tipsBody = SystemTips.GetTipsContent("Goods_Pay_Extra_Mbind", new string[] { string.Empty, showAllCost });
                    }

                    // A yes answer goes straight to DoBuy with the same buy info.
                    TipsBoxMgr.ShowYesNoTipsBox(tipsBody, DoBuy, buyInfo);
                }
            }
        }
    }

    /// <summary>
    /// Only the list index and item id of the confirmed entry are sent.
    /// </summary>
    private void DoBuy(object ob)
    {
        MallSpecialBuyInfo buyInfo = (MallSpecialBuyInfo)ob;
        m_Control.RequestGroupBuyingBuyItem(buyInfo.m_Index, buyInfo.m_ItemID);
    }

    /// <summary>
    /// Reply to a normal page request. It always leaves search mode, and nothing is drawn when no
    /// cell is waiting.
    /// </summary>
    public void ShowGroupBuyingPage(ushort page, ushort totle, List<GroupBuyingItem> itemList)
    {
        m_IsSearching = false;
        m_SearchKeywords = string.Empty;

        m_SearchBtn.gameObject.SetActive(true);
        m_CancelSearchBtn.gameObject.SetActive(false);

        if (null != m_RequestUnit)
        {
            StartCoroutine(InitList(page, totle, itemList));
        }
    }

    /// <summary>
    /// Reply to a search request. An empty result only shows a tip and leaves the mode, keywords
    /// and list unchanged. A non-empty result closes the search box and switches to search mode.
    /// </summary>
    public void ShowGroupBuyingSearchPage(string keywords, ushort page, ushort totle, List<GroupBuyingItem> itemList)
    {
        if (itemList.Count > 0)
        {
            m_Search.gameObject.SetActive(false);

            m_IsSearching = true;
            m_SearchKeywords = keywords;

            m_SearchBtn.gameObject.SetActive(false);
            m_CancelSearchBtn.gameObject.SetActive(true);

            if (null != m_RequestUnit)
            {
                StartCoroutine(InitList(page, totle, itemList));
            }
        }
        else
        {
            string tips = SystemTips.GetTipsContent("SpecialMall_SearchNull");
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    /// <summary>
    /// Runs as a coroutine so that a reply arriving before InitGroupBuying waits, one frame at a
    /// time, for m_ListInit.
    /// </summary>
    private IEnumerator InitList(ushort page, ushort totle, List<GroupBuyingItem> itemList)
    {
        while (!m_ListInit)
        {
            yield return null;
        }

        m_RequestUnit.InitGroupBuyings(page, totle, itemList);

        // The page count rounds up: 9 items at 4 per page gives 2 + 1 = 3 pages. No items gives 0
        // pages, which is raised to 1 so the label reads 1/1.
        int totalCount = (int)totle;
        int curPageCount = m_RequestUnit.GroupBuyingItemCount;
        m_TotlePage = (totalCount % curPageCount == 0) ? (totalCount / curPageCount) : (totalCount / curPageCount + 1);
        if (0 == m_TotlePage) m_TotlePage++;
        // Keeps the shown page in range; for example, page index 5 with 3 pages is shown as 3/3.
        if ((page + 1) > m_TotlePage)
        {
            page = (ushort)(m_TotlePage - 1);
        }

        m_Page.text = SystemTips.GetTipsContent("Lobby_Page", new string[] { string.Empty, ((int)(page + 1)).ToString(), m_TotlePage.ToString() });

        m_InputPage.text = string.Empty;
        // Turns the live countdown on only for the coming-soon and on-sale states.
        CheckCountDown(true);
    }

#region Event
    void OnClickCloseBtn()
    {
        m_Control.ShowEntrance();
    }

    void OnClickSearchBtn()
    {
        m_Search.gameObject.SetActive(true);
        m_Search.InitSearch(MallSpecialSearchType.GroupBuying);
    }

    /// <summary>
    /// Leaves search by requesting page 0 without keywords; ShowGroupBuyingPage resets the search
    /// flags when the reply arrives.
    /// </summary>
    void OnClickCancelSearchBtn()
    {
        int perPageCount = m_PerPageCount > 0 ? m_PerPageCount : 1;
        m_Control.RequestGroupBuyingPage(false, string.Empty, 0, perPageCount);
    }

    void OnClickRefreshBtn()
    {
        if (m_GroupBuyingList.HasInit)
        {
            m_GroupBuyingList.RefreshCurrent();
        }
    }

    void OnClickGoToBtn()
    {
        if (!string.IsNullOrEmpty(m_InputPage.text))
        {
            int page = 0;
            try
            {
                page = System.Convert.ToInt32(m_InputPage.text);

            }
            catch (System.FormatException e)
            {                
                Debug.LogWarning("Pleas input number! " + e.ToString());
            }
            catch (System.Exception e)
            {
                Debug.LogWarning(e.ToString());
            }

            int perPageCount = m_PerPageCount > 0 ? m_PerPageCount : 1;
            // Typed pages count from one and requests from zero, so typing 3 requests page index
            // 2.
            m_Control.RequestGroupBuyingPage(m_IsSearching, m_SearchKeywords, page - 1, perPageCount);

            m_InputPage.text = string.Empty;
        }
    }

    void OnStartInput()
    {
        m_IsInput = true;
    }

    /// <summary>
    /// Clamps a typed page to 1..m_TotlePage: with 5 pages, 9 becomes 5 and 0 becomes 1. Text that
    /// is not a number is cleared.
    /// </summary>
    void OnFinishInput()
    {
        m_IsInput = false;
        int page = 0;
        bool canChange = int.TryParse(m_InputPage.text, out page);
        if (!canChange)
        {
            m_InputPage.text = string.Empty;
        }
        else
        {
            if (page < 1)
            {
                page = 1;
            }
            else if (page > m_TotlePage)
            {
                page = m_TotlePage > 0 ? m_TotlePage : 1;
            }
            m_InputPage.text = page.ToString();
        }
    }
#endregion

#region Count Down

    /// <summary>
    /// For the coming-soon and on-sale states, the flag decides whether Update keeps redrawing the
    /// countdown. Finished and any other state stop it and show a fixed text instead.
    /// </summary>
    private void CheckCountDown(bool startCountDown)
    {
        if (MallSpecialData.m_GroupBuyingState == (byte)GroupBuyingState.ComeSoon)
        {
            m_NeedCountDown = startCountDown;
        }
        else if (MallSpecialData.m_GroupBuyingState == (byte)GroupBuyingState.OnSale)
        {
            m_NeedCountDown = startCountDown;
        }
        else if (MallSpecialData.m_GroupBuyingState == (byte)GroupBuyingState.Finished)
        {
            m_NeedCountDown = false;
            m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingFinish");
        }
        else
        {
            m_NeedCountDown = false;
            m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingNotOpen");
        }
    }

    /// <summary>
    /// times is the seconds left: 90061 gives 1 day, 1 hour, 1 minute and 1 second. With a day or
    /// more the text shows days, hours and minutes; otherwise it shows hours, minutes and seconds.
    /// </summary>
    private void SetCountDownTime(float times)
    {
        if (times > 0)
        {
            int day = (int)(times / 86400f);
            int hour = (int)(((int)times % 86400) / 3600f);
            int minite = (int)(((int)times % 3600) / 60f);
            int seconds = (int)((int)times % 60);
            if (day > 0)
            {
                if (MallSpecialData.m_GroupBuyingState == (byte)GroupBuyingState.ComeSoon)
                {
                    m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingComingSoonCD_1", new string[] { string.Empty, day.ToString(), hour.ToString(), minite.ToString() });
                }
                else if (MallSpecialData.m_GroupBuyingState == (byte)GroupBuyingState.OnSale)
                {
                    m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingOnSaleCD_1", new string[] { string.Empty, day.ToString(), hour.ToString(), minite.ToString() });
                }
            }
            else
            {
                if (MallSpecialData.m_GroupBuyingState == (byte)GroupBuyingState.ComeSoon)
                {
                    m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingComingSoonCD_2", new string[] { string.Empty, hour.ToString(), minite.ToString(), seconds.ToString() });
                }
                else if (MallSpecialData.m_GroupBuyingState == (byte)GroupBuyingState.OnSale)
                {
                    m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingOnSaleCD_2", new string[] { string.Empty, hour.ToString(), minite.ToString(), seconds.ToString() });
                }
            }
        }
        else
        {
            // At zero the redraw stops, and when a coming-soon sale has started, the current page
            // is requested again.
            m_NeedCountDown = false;
            if (MallSpecialData.m_GroupBuyingState == (byte)GroupBuyingState.ComeSoon)
            {
                RequestGroupBuyingCurPage();
            }
        }
    }

#endregion

    /// <summary>
    /// Redraws from MallSpecialData.m_GroupBuyingCD every frame; this class never lowers that value
    /// itself.
    /// </summary>
    void Update()
    {
        if (m_NeedCountDown)
        {
            SetCountDownTime(MallSpecialData.m_GroupBuyingCD);
        }

        if (m_IsInput)
        {
            // 没有输入焦点，则确认输入
            if(!m_InputPage.selected)
            {
                OnFinishInput();
            }
        }        
    }
}
