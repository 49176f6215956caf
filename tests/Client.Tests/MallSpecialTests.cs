/*
 * Drives the special mall window end to end against LoopbackServer. Each case calls Open, which
 * resets the engine, loads the tip and item tables, sets up a main player with the given
 * currencies, creates a fresh account over the network and shows the window once the sales' state
 * has arrived. Pump interleaves network processing with engine steps until a condition holds, and
 * Shown and WaitShown read which goods a sale is currently displaying. Purchase prompts appear in
 * the shared tips box s_Box, and Dispose clears the UI and the main player after each case.
 */
using System.Collections;
using System.IO;
using System.Threading;
using LoveDance.Client.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Logic.Ress;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Login;
using OwnGame;
using UnityEngine;
using Xunit;

/// <summary>
/// The special mall window against the game server stand-in: its sales' pages, searches and purchases.
/// </summary>
public class MallSpecialTests : System.IDisposable
{
    /// <summary>
    /// Counts the accounts made so far, so that every Open creates its account under a new name.
    /// </summary>
    static int s_Account;
    /// <summary>
    /// The mall's network logic registers its handlers only on the first Open, and this observer
    /// then stays for later cases.
    /// </summary>
    static NetMsgObserver s_Logic;
    static Transform s_Box;

    public void Dispose()
    {
        UIMgr.DestoryAllUI();
        CommonLogicData.MainPlayer = null;
    }

    /// <summary>
    /// Polls at most 400 times, and each round processes network messages, steps the engine and
    /// sleeps 5 ms, so a wait gives up after about two seconds of sleep. The final done() call
    /// reports whether the condition was met.
    /// </summary>
    static bool Pump(System.Func<bool> done)
    {
        for (int i = 0; i < 400 && !done(); i++)
        {
            NetworkMgr.ProcessNetwork();
            EngineHost.Step();
            Thread.Sleep(5);
        }
        return done();
    }

    /// <summary>
    /// A session on the server (a new account), the special mall's module, and the window shown with the
    /// sales' state come in.
    /// </summary>
    static MallSpecialUI_Control Open(uint pt = 0, uint ptBind = 0, uint money = 0)
    {
        EngineHost.Reset();
        UIMgr.DestoryAllUI();
        UICoroutine.InitUICoroutine();
        MainCoroutine.InitMainCoroutine();
        ClientResourcesMgr.InitGameLoader();
        // The tips box used for purchase prompts lives under UIExtra, which must already exist
        // after InitGameLoader.
        s_Box = GameObject.Find("UIExtra").transform.Find("TipsBox/Box");
        GlobalValue.s_UIFont = new GameObject("Font").AddComponent<UIFont>();
        // The tip and item tables supply the prompt texts and good names that the cases compare
        // against.
        SystemTipsMgr.ParseSysTip(File.OpenRead(Application.dataPath + "/Data/SystemTips.txt"));
        ItemDataMgr.ParseItemData(File.OpenRead(Application.dataPath + "/Data/ItemData.txt"));
        PlayerBase player = new GameObject("MainPlayer").AddComponent<PlayerBase>();
        // Pt, PtBind and Money are the three currencies a purchase can draw on, and the defaults
        // give a player with none.
        player.RoleAttr = new PlayerAttr { Pt = pt, PtBind = ptBind, Money = money };
        CommonLogicData.MainPlayer = player;

        LoopbackServer.Start();
        NetworkMgr.InitNetwork();
        bool created = false;
        NetMsgObserver login = new NetMsgObserver();
        // Connecting triggers the login message, and the account result marks the session as
        // ready. This observer is released once the account exists, so its handlers don't stay
        // registered.
        login.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_connect, delegate { NetworkMgr.SendLoginMessage(); });
        login.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_CreateAccountResult, delegate { created = true; });
        NetworkMgr.SendMsg(new GameMsg_C2S_CreateAccount { m_strAccount = "mall" + (++s_Account), m_arPwd = XQMD5.getMd5Hash("secret1") });
        Assert.True(Pump(() => created));
        login.Release();
        if (s_Logic == null)
        {
            s_Logic = new NetMsgObserver();
            MallSpecialLogic.CreateLogic(s_Logic).RegistNetMessage();
        }
        // Data left from an earlier case is cleared before the window asks for the sales again.
        MallSpecialData.ClearMallSpecialData();

        IEnumerator show = UIMgr.ShowUIAsync(UIFlag.UI_SpecialMall);
        while (show.MoveNext())
        {
            EngineHost.Step();
        }
        // A non-zero limited edition state means the server's reply has been decoded, so the
        // window has data to show.
        Assert.True(Pump(() => MallSpecialData.m_LimitedEditionState != 0));
        return (MallSpecialUI_Control)UIMgr.GetUIWnd(UIFlag.UI_SpecialMall);
    }

    static void Click(Transform wnd, string path)
    {
        // Asserts that the click was taken, so a click the control doesn't handle fails right
        // here.
        Assert.True(UICamera.Click(wnd.Find(path).gameObject));
    }

    static string Text(Transform t, string path)
    {
        return t.Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// The goods shown by the sale's current cell (a sale's goods let go stay, cleared).
    /// </summary>
    static T[] Shown<T>(Transform sale) where T : Component
    {
        // The parent's name limits the search to cells under Items, and the price check keeps only
        // cells whose m_SalePrice still has text. Goods without that child pass on the activity
        // and parent checks alone.
        return System.Array.FindAll(sale.GetComponentsInChildren<T>(), i => i.gameObject.activeInHierarchy && i.transform.parent.name == "Items"
            && (i.transform.Find("m_SalePrice") == null || Text(i.transform, "m_SalePrice") != string.Empty));
    }

    static T[] WaitShown<T>(Transform sale, int count) where T : Component
    {
        // Waits until exactly count goods show, then reads them again so the returned array
        // matches the final state.
        Assert.True(Pump(() => Shown<T>(sale).Length == count));
        return Shown<T>(sale);
    }

    [Fact]
    public void GroupBuyingShowsTheServersPagesOnSaleAndClosesToTheEntrance()
    {
        Transform wnd = Open().transform;
        // The server reports group buying in state 2, and the entrance panel is shown first.
        Assert.Equal(2, MallSpecialData.m_GroupBuyingState);
        Assert.True(wnd.Find("Entrance").gameObject.activeSelf);
        Click(wnd, "Entrance/GroupBuyingBtn");
        Transform sale = wnd.Find("GroupBuying");
        Assert.False(wnd.Find("Entrance").gameObject.activeSelf);

        // The first page holds four goods and the second holds one, so the page reads 1/2 and then
        // 2/2 after DragNext.
        MallSpecialUI_GroupBuyingItem[] items = WaitShown<MallSpecialUI_GroupBuyingItem>(sale, 4);
        Assert.Equal("Group buying", Text(sale, "m_Title"));
        Assert.Equal("1/2", Text(sale, "m_Page"));
        Assert.Equal("200", Text(items[0].transform, "m_SalePrice"));
        Assert.Equal("0 bought", Text(items[0].transform, "m_CustomCount"));
        Assert.True(items[0].transform.Find("m_BtnBuy").GetComponent<UIImageButton>().isEnabled);

        sale.Find("List/Grid").GetComponent<UIOverlappedGrid>().DragNext();
        WaitShown<MallSpecialUI_GroupBuyingItem>(sale, 1);
        Assert.True(Pump(() => Text(sale, "m_Page") == "2/2"));

        Click(wnd, "GroupBuying/CloseBtn");
        Assert.True(wnd.Find("Entrance").gameObject.activeSelf);
        Assert.False(sale.gameObject.activeSelf);
    }

    [Fact]
    public void GroupBuyingSearchShowsTheGoodsNamedSoAndCancelShowsAllAgain()
    {
        Transform wnd = Open().transform;
        Click(wnd, "Entrance/GroupBuyingBtn");
        Transform sale = wnd.Find("GroupBuying");
        WaitShown<MallSpecialUI_GroupBuyingItem>(sale, 4);

        // A search for "blouse" narrows the list to two goods on one page and shows the cancel
        // button. Cancelling brings back all four goods and the search button.
        Click(wnd, "GroupBuying/m_SearchBtn");
        wnd.Find("Search/m_InputName").GetComponent<UIInput>().text = "blouse";
        Click(wnd, "Search/ConfirmBtn");
        WaitShown<MallSpecialUI_GroupBuyingItem>(sale, 2);
        Assert.False(wnd.Find("Search").gameObject.activeSelf);
        Assert.True(sale.Find("m_CancelSearchBtn").gameObject.activeSelf);
        Assert.Equal("1/1", Text(sale, "m_Page"));

        Click(wnd, "GroupBuying/m_CancelSearchBtn");
        WaitShown<MallSpecialUI_GroupBuyingItem>(sale, 4);
        Assert.False(sale.Find("m_CancelSearchBtn").gameObject.activeSelf);
        Assert.True(sale.Find("m_SearchBtn").gameObject.activeSelf);
    }

    [Fact]
    public void SearchFindingNothingKeepsTheListAndSaysSo()
    {
        Transform wnd = Open().transform;
        Click(wnd, "Entrance/GroupBuyingBtn");
        Transform sale = wnd.Find("GroupBuying");
        WaitShown<MallSpecialUI_GroupBuyingItem>(sale, 4);

        Click(wnd, "GroupBuying/m_SearchBtn");
        wnd.Find("Search/m_InputName").GetComponent<UIInput>().text = "hat";
        Click(wnd, "Search/ConfirmBtn");
        // When nothing matches, the answer comes in the box, the search panel stays open, and the
        // four goods and the hidden cancel button stay as they were.
        Assert.True(Pump(() => s_Box.gameObject.activeSelf));
        Assert.Equal("No goods match the search.", Text(s_Box, "Tips"));
        Assert.True(wnd.Find("Search").gameObject.activeSelf);
        Assert.Equal(4, Shown<MallSpecialUI_GroupBuyingItem>(sale).Length);
        Assert.False(sale.Find("m_CancelSearchBtn").gameObject.activeSelf);
    }

    // Gold short is made up with all the bound M, then M; the second box tells the split.
    [Fact]
    public void BuyingWithTooLittleGoldAsksToPayTheRestInBoundMThenM()
    {
        // With Pt 400, PtBind 50 and Money 30, White Tee's 400 gold price is 370 short after the
        // 30 gold held. All 50 bound M cover part of that, and the last 320 come from M, which
        // gives the 320, 50 and 30 in the second box.
        Transform wnd = Open(400, 50, 30).transform;
        Click(wnd, "Entrance/GroupBuyingBtn");
        MallSpecialUI_GroupBuyingItem[] items = WaitShown<MallSpecialUI_GroupBuyingItem>(wnd.Find("GroupBuying"), 4);

        // The third good on the first page is White Tee at 400 gold, and the first box only
        // confirms the purchase.
        Click(items[2].transform, "m_BtnBuy");
        Assert.Equal("Buy White Tee x1 for 400 gold?", Text(s_Box, "Tips"));
        Click(s_Box, "BtnYes");
        Assert.Equal("Not enough gold: pay 320 M 50 bound M 30 gold?", Text(s_Box, "Tips"));
    }

    [Fact]
    public void BuyingWithTooLittleMAsksToRecharge()
    {
        // Only Pt, at 100, is below the first good's price of 200, while bound M and gold are 500
        // each. The prompt that follows is therefore to recharge, not to split the cost.
        Transform wnd = Open(100, 500, 500).transform;
        Click(wnd, "Entrance/GroupBuyingBtn");
        MallSpecialUI_GroupBuyingItem[] items = WaitShown<MallSpecialUI_GroupBuyingItem>(wnd.Find("GroupBuying"), 4);

        Click(items[0].transform, "m_BtnBuy");
        Click(s_Box, "BtnYes");
        // The yes button's label also changes to Recharge for this prompt.
        Assert.Equal("Not enough M. Recharge now?", Text(s_Box, "Tips"));
        Assert.Equal("Recharge", Text(s_Box, "BtnYes/Label"));
    }

    // Goods sold out can't be bought; the countdown shows days while a day or more is left.
    [Fact]
    public void LimitedEditionShowsStockSoldOutGoodsCantBeBoughtAndCountsDown()
    {
        Transform wnd = Open().transform;
        Click(wnd, "Entrance/LimitedEditionBtn");
        Transform sale = wnd.Find("LimitedEdition");
        MallSpecialUI_LimitedEditionItem[] items = WaitShown<MallSpecialUI_LimitedEditionItem>(sale, 2);
        // The first good has 5 left and can be bought, while the second has none and its buy
        // button is disabled.
        Assert.Equal("5 left", Text(items[0].transform, "m_Remainder"));
        Assert.True(items[0].transform.Find("m_BtnBuy").GetComponent<UIImageButton>().isEnabled);
        Assert.Equal("0 left", Text(items[1].transform, "m_Remainder"));
        Assert.False(items[1].transform.Find("m_BtnBuy").GetComponent<UIImageButton>().isEnabled);

        // The countdown is set directly, and one step redraws it. 90061 s is 1 day (86400 s) plus
        // 3661 s, which is 1 h plus 61 s, that is 1 min and 1 s; the seconds are dropped in the
        // day form.
        MallSpecialData.m_LimitedEditionCD = 90061f;
        EngineHost.Step();
        Assert.Equal("Ends in 1 d 1 h 1 min", Text(sale, "m_CountDown"));
        // 3725 s is 1 h, 2 min and 5 s, shown as 1:2:5 without padding once less than a day is
        // left.
        MallSpecialData.m_LimitedEditionCD = 3725f;
        EngineHost.Step();
        Assert.Equal("Ends in 1:2:5", Text(sale, "m_CountDown"));
    }

    [Fact]
    public void AuctionSearchGoesToTheAuctionAndShowsWhatItFinds()
    {
        Transform wnd = Open().transform;
        Click(wnd, "Entrance/AuctionBtn");
        Transform auction = wnd.Find("Auction");
        // The auction's page reaching 1/1 shows that its list has arrived before the search is
        // used.
        Assert.True(Pump(() => Text(auction, "m_Page") == "1/1"));

        Click(wnd, "Auction/m_SearchBtn");
        // "tee" matches nothing here even though White Tee is sold in group buying, so the search
        // runs against the auction's own goods.
        wnd.Find("Search/m_InputName").GetComponent<UIInput>().text = "tee";
        Click(wnd, "Search/ConfirmBtn");
        Assert.True(Pump(() => s_Box.gameObject.activeSelf));
        Assert.Equal("No goods match the search.", Text(s_Box, "Tips"));

        wnd.Find("Search/m_InputName").GetComponent<UIInput>().text = "seal";
        Click(wnd, "Search/ConfirmBtn");
        // A match closes the search panel, and exactly one auction good is then shown.
        Assert.True(Pump(() => !wnd.Find("Search").gameObject.activeSelf));
        Assert.Single(Shown<GlobUI_GoodsItem>(auction));
    }
}
