/*
 * Runs the special mall window and passes requests and replies between the server and its three
 * sale panels. On awake it registers four server message handlers. On show it asks for the sales'
 * state and goes back to the entrance. The sale panels call the public Request methods, which all
 * go through RequestPage or RequestBuyItem and send a message whose m_Type byte is the
 * MallSpecialSearchType. Page replies go back to the matching panel as a search page or a normal
 * page, a successful buy makes that panel redraw its money and fetch its page again, and the
 * entrance buttons choose which panel is active.
 */
using UnityEngine;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mall;

/// <summary>
/// The special mall (UIFlag.UI_SpecialMall). Its entrance leads to the group buying, the limited
/// edition sale and the auction; it sends their page and buy requests and hands the replies back.
/// </summary>
public class MallSpecialUI_Control : UIWnd
{
    /// <summary>
    /// The entrance view. ShowEntrance shows it alone, and each sale button hides it.
    /// </summary>
    [SerializeField]
    private GameObject m_Entrance;

    [SerializeField]
    private MallSpecialUI_GroupBuying m_GroupBuying;

    [SerializeField]
    private MallSpecialUI_LimitedEdition m_LimitedEdition;

    [SerializeField]
    private MallSpecialUI_Auction m_Auction;

    public override void OnAwake()
    {
        base.OnAwake();
        // Handlers are registered once per awake rather than on every show, so reopening the
        // window adds no duplicate handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupBuyingPage, OnGroupBuyingPage);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LimitedEditionPage, OnLimitedEditionPage);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AuctionPage, OnAuctionPage);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MallSpecialBuyItemResult, OnBuyItemResult);
    }

    /// <summary>
    /// Opens on the entrance and asks again for the sales' state, which the sale screens read.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestMallSpecialInfo());
        // Each opening starts at the entrance, whichever sale was open when the window was last
        // closed.
        ShowEntrance();
        base.OnShowWnd(wndData);
    }

    public void ShowEntrance()
    {
        // All three panels are switched off before the entrance is shown, so at most one of the
        // four views is active.
        m_GroupBuying.gameObject.SetActive(false);
        m_LimitedEdition.gameObject.SetActive(false);
        m_Auction.gameObject.SetActive(false);
        m_Entrance.SetActive(true);
    }

    public void RequestGroupBuyingPage(bool isSearch, string keywords, int page, int count)
    {
        // When isSearch is true the keywords ask for a filtered page, and page and count pass
        // through unchanged.
        RequestPage(MallSpecialSearchType.GroupBuying, isSearch, keywords, page, count);
    }

    public void RequestLimitedEditionPage(bool isSearch, string keywords, int page, int count)
    {
        RequestPage(MallSpecialSearchType.LimitedEdition, isSearch, keywords, page, count);
    }

    public void RequestGroupBuyingBuyItem(ushort index, uint itemid)
    {
        // index and itemid name the item within the sale, and the server's answer arrives in
        // OnBuyItemResult.
        RequestBuyItem(MallSpecialSearchType.GroupBuying, index, itemid);
    }

    public void RequestLimitedEditionBuyItem(ushort index, uint itemid)
    {
        RequestBuyItem(MallSpecialSearchType.LimitedEdition, index, itemid);
    }

    public void QueryWhetherNeedCharge()
    {
        // Shows a yes/no box with the charge question and the recharge caption, passing
        // MainLogic.RequestRecharge as its callback.
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_AskForCharge"), SystemTips.GetTipsContent("All_Recharge"), MainLogic.RequestRecharge);
    }

    public void RequestAuctionPage(bool isSearch, string keywords, int page, int count)
    {
        RequestPage(MallSpecialSearchType.Auction, isSearch, keywords, page, count);
    }

    private void RequestPage(MallSpecialSearchType type, bool isSearch, string keywords, int page, int count)
    {
        GameMsg_C2S_RequestMallSpecialPage msg = new GameMsg_C2S_RequestMallSpecialPage();
        // The enum is narrowed to a byte for the message, and OnBuyItemResult compares the reply's
        // m_Type against the same byte casts.
        msg.m_Type = (byte)type;
        msg.m_IsSearch = isSearch;
        msg.m_Keywords = keywords;
        // page and count are narrowed to ushort, so values outside 0 to 65535 wrap; for example,
        // 70000 becomes 4464.
        msg.m_Page = (ushort)page;
        msg.m_Count = (ushort)count;
        NetworkMgr.SendMsg(msg);
    }

    private void RequestBuyItem(MallSpecialSearchType type, ushort index, uint itemid)
    {
        GameMsg_C2S_MallSpecialBuyItem msg = new GameMsg_C2S_MallSpecialBuyItem();
        msg.m_Type = (byte)type;
        msg.m_Index = index;
        msg.m_ItemID = itemid;
        NetworkMgr.SendMsg(msg);
    }

    private void OnGroupBuyingPage(GameMsgBase msg)
    {
        // The cast has no check. The handler is registered only for MSG_S2C_GroupBuyingPage, and
        // any other message type would throw InvalidCastException.
        GameMsg_S2C_GroupBuyingPage page = (GameMsg_S2C_GroupBuyingPage)msg;
        // The reply repeats whether it answers a search, and a search reply also carries the
        // keywords so the panel can show them.
        if (page.m_IsSearch)
        {
            m_GroupBuying.ShowGroupBuyingSearchPage(page.m_Keywords, page.m_Page, page.m_Total, page.m_ItemList);
        }
        else
        {
            m_GroupBuying.ShowGroupBuyingPage(page.m_Page, page.m_Total, page.m_ItemList);
        }
    }

    private void OnLimitedEditionPage(GameMsgBase msg)
    {
        GameMsg_S2C_LimitedEditionPage page = (GameMsg_S2C_LimitedEditionPage)msg;
        if (page.m_IsSearch)
        {
            m_LimitedEdition.ShowLimitedEditionSearchPage(page.m_Keywords, page.m_Page, page.m_Total, page.m_ItemList);
        }
        else
        {
            m_LimitedEdition.ShowLimitedEditionPage(page.m_Page, page.m_Total, page.m_ItemList);
        }
    }

    private void OnAuctionPage(GameMsgBase msg)
    {
        GameMsg_S2C_AuctionPage page = (GameMsg_S2C_AuctionPage)msg;
        // The auction panel takes the search flag as an argument instead of having two display
        // methods.
        m_Auction.ShowAuctionPage(page.m_IsSearch, page.m_Keywords, page.m_Page, page.m_Total, page.m_ItemList);
    }

    /// <summary>
    /// After a purchase the sale's balances and page are shown anew (bought mark, count, stock).
    /// </summary>
    private void OnBuyItemResult(GameMsgBase msg)
    {
        GameMsg_S2C_MallSpecialBuyItemResult result = (GameMsg_S2C_MallSpecialBuyItemResult)msg;
        // A result of 0 means success. Any other result only shows the tip box.
        if (result.m_Result == 0)
        {
            // Only group buying and limited edition are refreshed here. Any other type gets only
            // the tip.
            if (result.m_Type == (byte)MallSpecialSearchType.GroupBuying)
            {
                m_GroupBuying.SetMoney();
                // The page is fetched again rather than edited locally, so the fresh data comes
                // back through OnGroupBuyingPage.
                m_GroupBuying.RequestGroupBuyingCurPage();
            }
            else if (result.m_Type == (byte)MallSpecialSearchType.LimitedEdition)
            {
                m_LimitedEdition.SetMoney();
                m_LimitedEdition.RequestLimitedEditionCurPage();
            }
        }
        // Shown after both success and failure. m_Tips is a key looked up in SystemTips.
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(result.m_Tips));
    }

#region Event
    void OnClickGroupBuyingBtn()
    {
        m_Entrance.SetActive(false);
        // The panel is made active before InitGroupBuying runs, so its init works on an active
        // object.
        m_GroupBuying.gameObject.SetActive(true);
        m_GroupBuying.InitGroupBuying();
    }

    void OnClickLimitedEditionBtn()
    {
        m_Entrance.SetActive(false);
        m_LimitedEdition.gameObject.SetActive(true);
        m_LimitedEdition.InitLimitedEdition();
    }

    void OnClickAuctionBtn()
    {
        m_Entrance.SetActive(false);
        m_Auction.gameObject.SetActive(true);
        m_Auction.InitAuction();
    }

    void OnClickCloseBtn()
    {
        // Closing goes through WorldScene.LeaveBuilding with this window's UIID. If there is no
        // current scene, or it has no WorldScene component, nothing happens.
        if (null != CSceneBehaviour.Current)
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (worldScene)
            {
                worldScene.LeaveBuilding(UIID);
            }
        }
    }
#endregion
}
