/*
 * Covers loading and the small helpers used outside a match: the login and game tables read
 * through ClientResourcesMgr, chat word masking, the hint bubble, medal tips, a server reply built
 * by the message factory, the exit box, the download tab and the toast. Cases that touch the
 * engine start with EngineHost.Reset. They advance frames with EngineHost.Step or RunUntil,
 * because loading, attaching and showing finish over several frames and not inside one call. The
 * static package type is put back in a finally block after use.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Chat;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Medal;
using LoveDance.Client.Logic.Ress;
using LoveDance.Client.Network;
using LoveDance.Client.Network.RankingList;
using UnityEngine;
using Xunit;

public class LoginTests
{
    /// <summary>
    /// Drives a loader coroutine by hand, one engine step per MoveNext, so whatever the coroutine
    /// waits on between yields gets a frame in which to finish.
    /// </summary>
    static void Run(IEnumerator itor)
    {
        while (itor.MoveNext())
        {
            EngineHost.Step();
        }
    }

    [Fact]
    public void LoginTablesLoadFromRes()
    {
        EngineHost.Reset();
        Run(ClientResourcesMgr.LoadUIResource());
        Assert.True(ClientResourcesMgr.AlreadyInitRequiredRes);
        // A non-empty random tip shows that the tips table was read along with the required
        // resources.
        Assert.NotEqual(string.Empty, LoadingTipsMgr.GetRandomTip());
    }

    [Fact]
    public void GameTablesLoadFromRes()
    {
        EngineHost.Reset();
        Run(ClientResourcesMgr.LoadClientResource());
        Assert.NotEmpty(LoveDance.Client.Data.StaticData.CoupleAnimationMgr.GetCoupleAnimation(true));
    }

    [Fact]
    public void DeniedChatWordsAreMasked()
    {
        // The word list arrives as a UTF-8 stream with one entry per line.
        CChatDenyMgr.ParseChatDeny(new MemoryStream(Encoding.UTF8.GetBytes("Word\nbad\n")));
        // Each match is replaced by as many asterisks as it has letters, so "badbad" becomes two
        // masked runs of three. Text with no listed word comes back unchanged.
        Assert.Equal("a *** day, ******", CChatDenyMgr.FilterChatDeny("a bad day, badbad"));
        Assert.Equal("fine", CChatDenyMgr.FilterChatDeny("fine"));
    }

    [Fact]
    public void HintBubblePointsFromTheNodeWithItsText()
    {
        EngineHost.Reset();
        ClientResourcesMgr.InitGameLoader();
        GameObject node = new GameObject("Node");
        // The bubble is built asynchronously, so the wait below polls for up to two seconds until
        // an object named BubbleTips exists.
        DynamicPrefabMgr.Instance.BubbleTips.Attach(node.transform, Vector3.zero, BubblePos.BR, "Tap here");
        Assert.True(EngineHost.RunUntil(() => GameObject.Find("BubbleTips") != null, 2f));

        Transform bubble = GameObject.Find("BubbleTips").transform;
        // Attach moves the bubble's m_BubbleTips part under the target node. Detach below hands it
        // back to the bubble and hides it.
        Transform tips = node.transform.Find("m_BubbleTips");
        Assert.True(tips.gameObject.activeSelf);
        Assert.Equal("Tap here", tips.Find("m_BubbleText").GetComponent<UILabel>().text);
        // With BubblePos.BR, the bubble's end point is expected at (70, -90, 0).
        Assert.Equal(new Vector3(70, -90, 0), bubble.Find("m_BubbleEnd").localPosition);

        DynamicPrefabMgr.Instance.BubbleTips.Detach();
        Assert.Same(bubble, tips.parent);
        Assert.False(tips.gameObject.activeSelf);
    }

    [Fact]
    public void MedalTipsShowWhileACompletedMedalIsNotTaken()
    {
        MedalData.ClearAllMedalData();
        MedalData.AddMedalInfo(new MedalInfo { m_nMedalId = 3 });
        // Only ids that have no MedalInfo come back, each one once: 3 is known, and the duplicated
        // 5 appears a single time.
        Assert.Equal(new List<int> { 5 }, MedalData.CheckEmptyIDs(new List<int> { 3, 5, 5 }));

        MedalData.SetCompleteMedalIDList(new List<int> { 3, 5 });
        // Tips stay on while any completed id remains, so after 3 is taken, 5 still keeps them
        // shown.
        Assert.True(MedalData.IsShowTips);
        MedalData.DeleteCompleteMedalID(3);
        Assert.True(MedalData.IsShowTips);
        MedalData.DeleteCompleteMedalID(5);
        Assert.False(MedalData.IsShowTips);
    }

    [Fact]
    public void LanternZoneListReplyIsMadeByTheFactoryAndReadsItsLists()
    {
        // The body is written in the order the reply decodes it: a ushort count and that many
        // prefixed strings for the picture names, then a ushort count of zero for the stage list.
        NetWriteBuffer body = new NetWriteBuffer();
        body.PutUShort(1);
        body.PutPerfixString("main_1");
        body.PutUShort(0);
        // The factory picks the message class from the type id alone, and the assert below checks
        // that it built the matching reply type.
        GameMsgBase msg = GameMsgFactory.CreateMsg((ushort)GameMsgType.MSG_S2C_RequestMainStageListRes);
        msg.doDecode(new NetReadBuffer(body.ToArray()));

        GameMsg_S2C_RequestMainStageListRes reply = Assert.IsType<GameMsg_S2C_RequestMainStageListRes>(msg);
        Assert.Equal(new List<string> { "main_1" }, reply.m_MainPicNameList);
        Assert.Empty(reply.m_MainStageList);
    }
}

public class GameExitTests
{
    [Fact]
    public void ExitBoxAsksAndCallsTheAnswerPressed()
    {
        EngineHost.Reset();
        GameObject extra = (GameObject)Object.Instantiate(Resources.Load("UI/UIExtra", typeof(GameObject)));
        // One engine step after instantiating lets UIExtra's components start before the exit box
        // is inspected.
        EngineHost.Step();
        Transform box = extra.transform.Find("GameExit/Box");
        Assert.False(box.gameObject.activeSelf);

        string answer = null;
        GameExitControl.ShowYesNoBox("Quit the game?", delegate { answer = "yes"; });
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal("Quit the game?", box.Find("Tips").GetComponent<UILabel>().text);
        // The yes/no form hides the single-button row.
        Assert.False(box.Find("YesBtns").gameObject.activeSelf);

        UICamera.Click(box.Find("YesNoBtns/BtnNo").gameObject);
        // Pressing No closes the box without calling the callback.
        Assert.Null(answer);
        Assert.False(box.gameObject.activeSelf);

        GameExitControl.ShowYesBox("The connection to the server was lost.", delegate { answer = "ok"; });
        UICamera.Click(box.Find("YesBtns/BtnSure").gameObject);
        Assert.Equal("ok", answer);
    }
}

public class DownloadTabTests
{
    [Fact]
    public void OnlyTheNewPackageOffersTheDownload()
    {
        EngineHost.Reset();
        // The loader is pointed at a temporary folder that holds DownloadTab.view, so the tab is
        // loaded from that file. UIDownload_Ctrl is then expected on its root.
        string dir = Path.Combine(Path.GetTempPath(), "downloadtabtests") + "/";
        Directory.CreateDirectory(dir);
        File.WriteAllText(dir + "DownloadTab.view", "view\n. : UIDownload_Ctrl\n");
        UIWndLoader.InitUIWndLoader(dir, "file://" + dir, dir, "file://" + dir, "UI/");
        IEnumerator itor = UIWndLoader.LoadUIWnd("DownloadTab");
        while (itor.MoveNext())
        {
            EngineHost.Step();
        }
        GameObject tab = (GameObject)Object.Instantiate(UIWndLoader.GetUIWnd("DownloadTab"));
        GameObject button = tab.transform.Find("m_DownLoadButton").gameObject;
        GameObject label = tab.transform.Find("m_DownLoadLabel").gameObject;

        // s_PackageType is static and shared by every case, so it is saved here and restored in
        // the finally block even when an assert fails.
        Package_Type old = CommonValue.s_PackageType;
        try
        {
            // A New package shows the download button, while All hides it and shows the label
            // instead.
            CommonValue.s_PackageType = Package_Type.New;
            tab.GetComponent<UIDownload_Ctrl>().ShowDownload(true);
            Assert.True(button.activeSelf);
            Assert.False(label.activeSelf);

            CommonValue.s_PackageType = Package_Type.All;
            tab.GetComponent<UIDownload_Ctrl>().ShowDownload(true);
            Assert.False(button.activeSelf);
            Assert.True(label.activeSelf);
        }
        finally
        {
            CommonValue.s_PackageType = old;
        }
    }
}

public class ToastTests
{
    [Fact]
    public void ToastShowsItsTextAndCallsBackWhenDone()
    {
        EngineHost.Reset();
        GlobalValue.s_UIFont = new GameObject("Font").AddComponent<UIFont>();
        ClientResourcesMgr.InitGameLoader();
        bool finished = false;
        // The callback is expected once the 0.5 second toast is done, and the wait below allows up
        // to five seconds of engine time for it.
        DynamicPrefabMgr.Instance.ToastTips.ShowToast("Saved.", 0.5f, delegate { finished = true; });
        Assert.True(EngineHost.RunUntil(() => GameObject.Find("ToastTips") != null, 2f));

        Transform toast = GameObject.Find("ToastTips").transform;
        Assert.Equal("Saved.", toast.Find("m_LblTips").GetComponent<UILabel>().text);
        Assert.True(EngineHost.RunUntil(() => finished, 5f));
    }

}
