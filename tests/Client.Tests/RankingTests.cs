/*
 * Drives the ranking window through the real client network stack against a loopback server.
 * Connect logs in once per process as the role Ranker and signs one day. Show rebuilds the UI and
 * opens UI_Ranking, and Pump steps the engine and the network until a condition holds. The window
 * tests read labels by transform path, push clicks with SendMessage, or feed a hand-encoded reply
 * built by Page. The server and its roles outlive each test, so assertions allow for entries made
 * elsewhere, and the last test talks to the server through Peer connections rather than the
 * window.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using LoveDance.Client.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Ress;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Couple;
using LoveDance.Client.Network.Login;
using LoveDance.Client.Network.Ranking;
using LoveDance.Client.Network.SignIn;
using OwnGame;
using UnityEngine;
using Xunit;

/// <summary>
/// The ranking window and its detail view against the game server stand-in, which ranks its roles.
/// </summary>
public class RankingTests
{
    /// <summary>
    /// Set once the login and sign-in in Connect have finished, so later tests reuse the same
    /// connection and role; being static, it lasts for the whole test process.
    /// </summary>
    static bool s_bConnected = false;

    /// <summary>
    /// Connected to the server stand-in as a role of its own, "Ranker".
    /// </summary>
    static void Connect()
    {
        // Runs on every call, before the flag check; only the login and sign-in steps below are
        // guarded by the flag.
        LoopbackServer.Start();
        if (s_bConnected)
        {
            return;
        }
        NetworkMgr.InitNetwork();
        NetMsgObserver observer = new NetMsgObserver();
        bool entered = false;
        // The handlers chain the login: on connect the login message goes out, a request to create
        // a role is answered with Ranker, and a successful creation sets entered.
        observer.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_connect, delegate { NetworkMgr.SendLoginMessage(); });
        observer.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequireCreateRole, delegate { NetworkMgr.SendMsg(new GameMsg_C2S_CreateRole { m_strRoleName = "Ranker", m_nSex = 2 }); });
        observer.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoleSuc, delegate { entered = true; });
        // The account message is sent only after all three handlers are registered, so its replies
        // land in them when Pump processes the network.
        NetworkMgr.SendMsg(new GameMsg_C2S_CreateAccount { m_strAccount = "ranker", m_arPwd = XQMD5.getMd5Hash("secret1") });
        Pump(delegate { return entered; });
        // its first day signed ranks it before the roles other tests made and never signed
        bool signed = false;
        observer.AddNetMsgProcessor(GameMsgType.MSG_S2C_CheckInSuc, delegate { signed = true; });
        NetworkMgr.SendMsg(new GameMsg_C2S_Check { m_nDayId = 1 });
        Pump(delegate { return signed; });
        // Release drops the handlers registered here; both flags have already been seen true by
        // Pump.
        observer.Release();
        s_bConnected = true;
    }

    static void Pump(System.Func<bool> done)
    {
        // Polls at most 400 times with a 10 ms sleep, stopping as soon as done returns true. Each
        // turn steps the engine and then processes network messages, so message callbacks run on
        // this thread between checks.
        for (int i = 0; i < 400 && !done(); i++)
        {
            EngineHost.Step();
            NetworkMgr.ProcessNetwork();
            Thread.Sleep(10);
        }
        // On timeout the final check fails the test instead of returning quietly.
        Assert.True(done());
    }

    static UIRankingControl Show()
    {
        // Engine and UI state are reset so no window from an earlier test remains, and the
        // coroutine runners are created again before the window is shown.
        EngineHost.Reset();
        UIMgr.DestoryAllUI();
        UICoroutine.InitUICoroutine();
        MainCoroutine.InitMainCoroutine();
        // the entries' items are read by the item table
        Journey.LoadTables();
        // Registers just one tip from a tab-separated header and row; the detail test with rank 0
        // expects its text, Not ranked.
        SystemTipsMgr.ParseSysTip(new MemoryStream(Encoding.UTF8.GetBytes("Key\tContent\nRanking_OutOfRanking\tNot ranked\n")));
        ClientResourcesMgr.InitGameLoader();
        // ShowUIAsync is an iterator; it is driven by hand, stepping the engine between moves,
        // until it finishes.
        IEnumerator show = UIMgr.ShowUIAsync(UIFlag.UI_Ranking, null);
        while (show.MoveNext())
        {
            EngineHost.Step();
        }
        return (UIRankingControl)UIMgr.GetUIWnd(UIFlag.UI_Ranking);
    }

    static string Text(Component root, string path)
    {
        // A missing path or a node without a UILabel throws, which fails the test.
        return root.transform.Find(path).GetComponent<UILabel>().text;
    }

    static bool Active(Component root, string path)
    {
        // activeInHierarchy is false when the node or any of its parents is inactive.
        return root.transform.Find(path).gameObject.activeInHierarchy;
    }

    [Fact]
    public void TheWindowListsThePageOfTheLeaderboardTheServerRanks()
    {
        Connect();
        UIRankingControl wnd = Show();
        // An empty rank label on the first entry means the page reply has not been applied yet.
        Pump(delegate { return Text(wnd, "m_ListPanel/Entry0/m_RankLabel") != ""; });

        Assert.Equal("1", Text(wnd, "m_ListPanel/Entry0/m_RankLabel"));
        int mine = -1;
        // Walks at most the first five entries, stopping at the first inactive one, and checks the
        // ranks run 1, 2, 3 in order.
        for (int i = 0; i < 5 && Active(wnd, "m_ListPanel/Entry" + i); i++)
        {
            Assert.Equal((i + 1).ToString(), Text(wnd, "m_ListPanel/Entry" + i + "/m_RankLabel"));
            if (Text(wnd, "m_ListPanel/Entry" + i + "/m_NameLabel") == "Ranker")
            {
                mine = i;
            }
        }
        // other tests' roles share the server; ties go by age, so Ranker is on the first page when all fit on it
        string pages = Text(wnd, "m_ListPanel/m_PageLabel");
        Assert.StartsWith("1/", pages);
        // Either Ranker is on the page, or there is more than one page.
        Assert.True(mine >= 0 || pages != "1/1");
    }

    [Fact]
    public void TheDetailShowsInPlaceOfTheListWithTheOwnRankAndItsFirstEntryChosen()
    {
        Connect();
        UIRankingControl wnd = Show();
        Pump(delegate { return Text(wnd, "m_ListPanel/Entry0/m_RankLabel") != ""; });

        // SendMessage calls OnClickDetail on the window's components by name, as a click would;
        // the list hides and the detail shows at once, before any reply.
        wnd.SendMessage("OnClickDetail");
        Assert.False(Active(wnd, "m_ListPanel"));
        Assert.True(Active(wnd, "Detail"));
        Pump(delegate { return Text(wnd, "Detail/m_MyRankingLabel") != ""; });
        // The first child of the detail grid holds the top-ranked entry and starts selected.
        RankingDetailItem first = wnd.transform.Find("Detail/m_DetailPanel/Grid/m_Grid").GetChild(0).GetComponent<RankingDetailItem>();
        Assert.Equal(1, first.CurDataInfo.Rank);
        Assert.True(first.IsSelected);
        Assert.StartsWith("NO.", Text(wnd, "Detail/m_MyRankingLabel"));
        // Titles(Clone) is a title row instantiated into the detail panel; its Rank column's label
        // is checked.
        Assert.Equal("Rank", Text(wnd, "Detail/m_DetailPanel/Titles(Clone)/Rank"));
        // the chosen entry's model is built
        Pump(delegate { return !Active(wnd, "Detail/m_ModelLoading"); });
        Assert.NotNull(Model());
    }

    /// <summary>
    /// The chosen entry's model, named after its sex; other tests' roles of either sex share the server.
    /// </summary>
    static GameObject Model()
    {
        // Two lookups by name; null when neither model exists, which the closing test relies on.
        return GameObject.Find("__RankingModel__Female") ?? GameObject.Find("__RankingModel__Male");
    }

    /// <summary>
    /// Shared setup for the detail tests: connect, open the window, wait for the list page, open
    /// the detail and wait until the first entry's model has finished loading.
    /// </summary>
    static UIRankingControl ShowDetail()
    {
        Connect();
        UIRankingControl wnd = Show();
        Pump(delegate { return Text(wnd, "m_ListPanel/Entry0/m_RankLabel") != ""; });
        wnd.SendMessage("OnClickDetail");
        Pump(delegate { return !Active(wnd, "Detail/m_ModelLoading"); });
        return wnd;
    }

    [Fact]
    public void AnotherWeekTabAsksItsPageAndBuildsTheFirstEntrysModelAgain()
    {
        UIRankingControl wnd = ShowDetail();
        GameObject model = Model();

        // The tab click goes to the components on the Detail object, not the window; its loading
        // marker is active straight after, before any reply.
        wnd.transform.Find("Detail").SendMessage("OnClickLastWeek");
        Assert.True(Active(wnd, "Detail/m_RankLoading"));
        Pump(delegate { return !Active(wnd, "Detail/m_RankLoading") && !Active(wnd, "Detail/m_ModelLoading"); });
        GameObject rebuilt = Model();
        Assert.NotNull(rebuilt);
        // NotSame shows the model was built anew for the new tab rather than kept.
        Assert.NotSame(model, rebuilt);
    }

    [Fact]
    public void ClosingTheDetailBringsBackTheListAndAsksItsPageAgain()
    {
        UIRankingControl wnd = ShowDetail();

        wnd.transform.Find("Detail").SendMessage("OnClickClose");
        Assert.True(Active(wnd, "m_ListPanel"));
        Assert.False(Active(wnd, "Detail"));
        // Closing sends a list request at once and waits on its reply; by the time the wait ends
        // the model is gone.
        Assert.True(MsgWaitControl.IsWaiting);
        Pump(delegate { return !MsgWaitControl.IsWaiting; });
        Assert.Null(Model());
    }

    /// <summary>
    /// Encodes a ranking reply by hand: my rank, total entries, page index, then a count of one
    /// entry. The entry's rank is page * 5 + 1, so page 2 gives 11. Each of the two players is
    /// written as an id, a name and a fixed run of fields, in the order the decoder reads them.
    /// </summary>
    static GameMsgBase Page(ushort myRank, ushort total, ushort page)
    {
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutUShort(myRank); w.PutUShort(total); w.PutUShort(page);
        w.PutUShort(1);
        // a couple: rank, the girl's role, the value, two players
        w.PutUShort((ushort)(page * 5 + 1)); w.PutUInt(8); w.PutUInt(30);
        w.PutUShort(2);
        foreach (uint id in new uint[] { 7, 8 })
        {
            w.PutUInt(id); w.PutPerfixString(id == 7 ? "Tom" : "Ann"); w.PutByte(1); w.PutByte(0); w.PutBool(false); w.PutUShort(0); w.PutUShort(0);
            w.PutUShort(4); w.PutUShort(0); w.PutUShort(0); w.PutUShort(2); w.PutUShort(0); w.PutBool(false);
        }
        // Decoded through the factory exactly as a network reply would be, so the receivers see
        // the same message class.
        GameMsgBase msg = GameMsgFactory.CreateMsg((ushort)GameMsgType.MSG_S2C_GetRankingDatasSuc);
        msg.doDecode(new NetReadBuffer(w.ToArray()));
        return msg;
    }

    [Fact]
    public void DetailPagesTurnOnlyWithinTheTotalAndTheListLeavesTheDetailsPagesAlone()
    {
        UIRankingControl wnd = ShowDetail();
        string listed = Text(wnd, "m_ListPanel/Entry0/m_NameLabel");
        Transform detail = wnd.transform.Find("Detail");

        // 12 entries at 5 a page: the third page is the last
        GameMsgBase last = Page(0, 12, 2);
        // The same reply goes to the window and to the detail; the list's first name is unchanged
        // afterwards, so only the detail takes it.
        wnd.SendMessage("OnGetRankingDatasSuc", last);
        detail.SendMessage("OnGetRankingDatasSuc", last);
        Assert.Equal(listed, Text(wnd, "m_ListPanel/Entry0/m_NameLabel"));
        Assert.Equal("3/3", Text(wnd, "Detail/m_DetailPanel/Grid/m_PageLabel"));
        RankingDetailItem entry = detail.Find("m_DetailPanel/Grid/m_Grid").GetChild(0).GetComponent<RankingDetailItem>();
        Assert.Equal("11", Text(entry, "m_RankLabel"));
        Assert.Equal("Tom & Ann", Text(entry, "m_NameLabel"));
        Assert.Equal("30", Text(entry, "m_ValueLabel"));
        // A rank of 0 shows the Ranking_OutOfRanking tip loaded in Show.
        Assert.Equal("Not ranked", Text(wnd, "Detail/m_MyRankingLabel"));

        // On the last page, next page sends no request and the loading marker stays off; previous
        // page does send one and shows it.
        detail.Find("m_DetailPanel/Grid").SendMessage("OnClickNextPage");
        Assert.False(Active(wnd, "Detail/m_RankLoading"));
        detail.Find("m_DetailPanel/Grid").SendMessage("OnClickPrevPage");
        Assert.True(Active(wnd, "Detail/m_RankLoading"));
    }

    /// <summary>
    /// Asks for page 0 with a page size of 1000 so every role fits in one reply, and returns each
    /// entry's first person's name in rank order.
    /// </summary>
    static List<string> Names(Peer peer, ERankingDetailType tab, byte typeId)
    {
        peer.Send(new GameMsg_C2S_GetRankingDatas { CurrentPage = 0, PageSize = 1000, RankingDetailType = (byte)tab, TypeId = typeId });
        return peer.Receive<GameMsg_S2C_GetRankingDatasSuc>(GameMsgType.MSG_S2C_GetRankingDatasSuc).RankingDatas.ConvertAll(entry => entry.PersonInfos[0].RoleName);
    }

    /// <summary>
    /// Each tab ranks by its own days: a sign-in today counts this week and ever, not last week, where the
    /// older role comes first; the couples' board ranks the two as a couple by the days of both.
    /// </summary>
    [Fact]
    public void EachTabRanksByItsOwnDays()
    {
        // Early connects before Late, so Early is the older role; only Late signs today.
        using (Peer early = new Peer("Early"))
        using (Peer late = new Peer("Late"))
        {
            late.Send(new GameMsg_C2S_Check { m_nDayId = 1 });
            late.Receive(GameMsgType.MSG_S2C_CheckInSuc);
            foreach (ERankingDetailType tab in new ERankingDetailType[] { ERankingDetailType.CurrentWeek, ERankingDetailType.Active })
            {
                List<string> names = Names(early, tab, 1);
                // The tab name is the failure message, to tell which tab failed.
                Assert.True(names.IndexOf("Late") < names.IndexOf("Early"), tab.ToString());
            }
            List<string> lastWeek = Names(early, ERankingDetailType.LastWeek, 1);
            Assert.True(lastWeek.IndexOf("Early") < lastWeek.IndexOf("Late"));
            // Early applies to Late and Late accepts; each step waits for the server's message to
            // the receiving peer before going on.
            early.Send(new GameMsg_C2S_SendCoupleApply { m_RoleId = late.RoleID });
            late.Receive(GameMsgType.MSG_S2C_GetCoupleApply);
            late.Send(new GameMsg_C2S_AcceptCoupleApply { m_RoleId = early.RoleID });
            late.Receive(GameMsgType.MSG_S2C_AcceptCoupleRequestSuc);
            // With TypeId 4 on this week's tab, the entry whose first person is Early must name
            // Late second, and its value of 1 matches the single sign-in between the two.
            early.Send(new GameMsg_C2S_GetRankingDatas { CurrentPage = 0, PageSize = 1000, RankingDetailType = (byte)ERankingDetailType.CurrentWeek, TypeId = 4 });
            CRankingDataInfo pair = early.Receive<GameMsg_S2C_GetRankingDatasSuc>(GameMsgType.MSG_S2C_GetRankingDatasSuc).RankingDatas.Find(entry => entry.PersonInfos[0].RoleName == "Early");
            Assert.Equal("Late", pair.PersonInfos[1].RoleName);
            Assert.Equal(1u, pair.Value);
        }
    }
}
