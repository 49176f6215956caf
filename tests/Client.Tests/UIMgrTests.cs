/*
 * Checks how UIMgr creates, shows, hides and destroys windows made from view files, using a window
 * that records each call UIMgr makes. Setup writes view files for the mail and quest flags into a
 * temp folder and points the loader there. Show calls are coroutines stepped by hand, one engine
 * frame per step.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using UnityEngine;
using Xunit;

/// <summary>
/// A window for the tests: it records what UIMgr calls, and is ready at once unless told to wait.
/// </summary>
public class UIMgrTestWnd : UIWnd
{
    /// <summary>
    /// Static, so it holds across tests and Setup sets it back to false. While it is true,
    /// OnShowWnd skips the base call and the window waits until ReadyShow is set.
    /// </summary>
    public static bool s_bWaitReady = false;
    public readonly List<string> m_Calls = new List<string>();
    public object m_ShownData;

    public override void OnAwake()
    {
        m_Calls.Add("OnAwake");
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_Calls.Add("OnShowWnd");
        m_ShownData = wndData.ExData;
        if (!s_bWaitReady)
        {
            base.OnShowWnd(wndData);
        }
    }

    public override void OnHideWnd()
    {
        m_Calls.Add("OnHideWnd");
    }

    public override void OnDestroyWnd()
    {
        m_Calls.Add("OnDestroyWnd");
    }
}

public class UIMgrTests
{
    static void Setup()
    {
        EngineHost.Reset();
        // Windows left from an earlier test are destroyed before the loader is set up again.
        UIMgr.DestoryAllUI();
        UICoroutine.InitUICoroutine();
        string dir = Path.Combine(Path.GetTempPath(), "uimgrtests") + "/";
        Directory.CreateDirectory(dir);
        // Each view binds its root object to UIMgrTestWnd, so both flags create the test window.
        File.WriteAllText(dir + UIFlag.UI_Mail + ".view", "view\n. : UIMgrTestWnd\n");
        File.WriteAllText(dir + UIFlag.UI_Quest + ".view", "view\n. : UIMgrTestWnd\n");
        UIWndLoader.InitUIWndLoader(dir, "file://" + dir, dir, "file://" + dir, "UI/");
        UIMgrTestWnd.s_bWaitReady = false;
    }

    /// <summary>
    /// Runs a coroutine to its end with one engine step per yield.
    /// </summary>
    static void Run(IEnumerator itor)
    {
        while (itor.MoveNext())
        {
            EngineHost.Step();
        }
    }

    [Fact]
    public void ShowingAWindowCreatesItFromItsViewAndHandsItTheData()
    {
        Setup();
        Run(UIMgr.ShowUIAsync(UIFlag.UI_Mail, "mail data"));

        UIMgrTestWnd wnd = (UIMgrTestWnd)UIMgr.GetUIWnd(UIFlag.UI_Mail);
        Assert.NotNull(wnd);
        Assert.Equal("UI_Mail", wnd.gameObject.name);
        Assert.Equal(UIFlag.UI_Mail, wnd.UIID);
        Assert.True(wnd.gameObject.activeInHierarchy);
        Assert.Equal(new[] { "OnAwake", "OnShowWnd" }, wnd.m_Calls);
        Assert.Equal("mail data", wnd.m_ShownData);
        Assert.True(UIMgr.IsUIShowing(UIFlag.UI_Mail));

        // shown again: the same window, hidden and shown with the new data
        Run(UIMgr.ShowUIAsync(UIFlag.UI_Mail, 7));
        Assert.Same(wnd, UIMgr.GetUIWnd(UIFlag.UI_Mail));
        Assert.Equal(new[] { "OnAwake", "OnShowWnd", "OnHideWnd", "OnShowWnd" }, wnd.m_Calls);
        Assert.Equal(7, wnd.m_ShownData);

        UIMgr.HideUI(UIFlag.UI_Mail);
        Assert.False(UIMgr.IsUIShowing(UIFlag.UI_Mail));
        Assert.False(wnd.gameObject.activeSelf);

        // Destroying all windows makes OnDestroyWnd the last call and empties the lookup.
        UIMgr.DestoryAllUI();
        Assert.Equal("OnDestroyWnd", wnd.m_Calls[wnd.m_Calls.Count - 1]);
        Assert.Null(UIMgr.GetUIWnd(UIFlag.UI_Mail));
    }

    [Fact]
    public void TheWindowOpenedFromIsHiddenOnceTheNewOneIsReady()
    {
        Setup();
        Run(UIMgr.ShowUIAsync(UIFlag.UI_Mail));

        UIMgrTestWnd.s_bWaitReady = true;
        // Quest is shown from Mail and stepped by hand far enough to exist while it still waits.
        IEnumerator show = UIMgr.ShowUIAsync(UIFlag.UI_Quest, null, UIFlag.UI_Mail);
        for (int i = 0; i < 5; ++i)
        {
            show.MoveNext();
        }
        UIMgrTestWnd quest = (UIMgrTestWnd)UIMgr.GetUIWnd(UIFlag.UI_Quest);
        // A window that is not yet ready counts as caching, and the window it was opened from
        // stays shown.
        Assert.True(UIMgr.IsUICaching(UIFlag.UI_Quest));
        Assert.True(UIMgr.IsUIShowing(UIFlag.UI_Mail));

        // Once Quest is ready the coroutine ends: Quest shows, and only then is Mail hidden, with
        // OnHideWnd as its third call.
        quest.ReadyShow = true;
        Run(show);
        Assert.False(UIMgr.IsUICaching(UIFlag.UI_Quest));
        Assert.True(UIMgr.IsUIShowing(UIFlag.UI_Quest));
        Assert.False(UIMgr.IsUIShowing(UIFlag.UI_Mail));
        Assert.Equal("OnHideWnd", ((UIMgrTestWnd)UIMgr.GetUIWnd(UIFlag.UI_Mail)).m_Calls[2]);
    }
}
