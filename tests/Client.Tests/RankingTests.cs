using System.Collections;
using System.IO;
using System.Text;
using System.Threading;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Login;
using LoveDance.Client.Network.Ranking;
using OwnGame;
using UnityEngine;
using Xunit;

/// <summary>
/// The ranking window and its detail view against the game server stand-in, which ranks its roles.
/// </summary>
public class RankingTests
{
    static bool s_bConnected = false;

    /// <summary>
    /// Connected to the server stand-in as a role of its own, "Ranker".
    /// </summary>
    static void Connect()
    {
        LoopbackServer.Start();
        if (s_bConnected)
        {
            return;
        }
        NetworkMgr.InitNetwork();
        NetMsgObserver observer = new NetMsgObserver();
        bool entered = false;
        observer.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_connect, delegate { NetworkMgr.SendLoginMessage(); });
        observer.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequireCreateRole, delegate { NetworkMgr.SendMsg(new GameMsg_C2S_CreateRole { m_strRoleName = "Ranker", m_nSex = 2 }); });
        observer.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoleSuc, delegate { entered = true; });
        NetworkMgr.SendMsg(new GameMsg_C2S_CreateAccount { m_strAccount = "ranker", m_arPwd = XQMD5.getMd5Hash("secret1") });
        Pump(delegate { return entered; });
        observer.Release();
        s_bConnected = true;
    }

    static void Pump(System.Func<bool> done)
    {
        for (int i = 0; i < 400 && !done(); i++)
        {
            NetworkMgr.ProcessNetwork();
            EngineHost.Step();
            Thread.Sleep(10);
        }
        Assert.True(done());
    }

    static UIRankingControl Show()
    {
        EngineHost.Reset();
        UIMgr.DestoryAllUI();
        UICoroutine.InitUICoroutine();
        MainCoroutine.InitMainCoroutine();
        SystemTipsMgr.ParseSysTip(new MemoryStream(Encoding.UTF8.GetBytes("Key\tContent\nRanking_OutOfRanking\tNot ranked\n")));
        string dir = Application.dataPath + "/UI/";
        UIWndLoader.InitUIWndLoader(dir, "file://" + dir, dir, "file://" + dir, "UI/");
        IEnumerator show = UIMgr.ShowUIAsync(UIFlag.UI_Ranking, null);
        while (show.MoveNext())
        {
            EngineHost.Step();
        }
        return (UIRankingControl)UIMgr.GetUIWnd(UIFlag.UI_Ranking);
    }

    static string Text(Component root, string path)
    {
        return root.transform.Find(path).GetComponent<UILabel>().text;
    }

    static bool Active(Component root, string path)
    {
        return root.transform.Find(path).gameObject.activeInHierarchy;
    }

    [Fact]
    public void TheWindowListsThePageOfTheLeaderboardTheServerRanks()
    {
        Connect();
        UIRankingControl wnd = Show();
        Pump(delegate { return Text(wnd, "m_ListPanel/Entry0/m_RankLabel") != ""; });

        Assert.Equal("1", Text(wnd, "m_ListPanel/Entry0/m_RankLabel"));
        int mine = -1;
        for (int i = 0; i < 5 && Active(wnd, "m_ListPanel/Entry" + i); i++)
        {
            Assert.Equal((i + 1).ToString(), Text(wnd, "m_ListPanel/Entry" + i + "/m_RankLabel"));
            if (Text(wnd, "m_ListPanel/Entry" + i + "/m_NameLabel") == "Ranker")
            {
                mine = i;
            }
        }
        Assert.True(mine >= 0);
        Assert.Equal("1/1", Text(wnd, "m_ListPanel/m_PageLabel"));
    }
}
