using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using UnityEngine;

/// <summary>
/// Opens the windows by their UIFlag. A window is the view named after its flag (UIWndLoader,
/// res/UI/UI_OwnLogin.view for UIFlag.UI_OwnLogin), holding a UIWnd on its root. The first show
/// creates it (a root object named after the flag, kept across level loads) and calls OnAwake; each
/// show activates it and calls OnShowWnd, each hide calls OnHideWnd and deactivates it; the window
/// is kept for the next show until DestoryAllUI destroys every window (OnDestroyWnd).
/// </summary>
public static partial class UIMgr
{
    /// <summary>
    /// The windows created and not destroyed, showing or hidden.
    /// </summary>
    private static readonly Dictionary<UIFlag, UIWnd> s_Wnds = new Dictionary<UIFlag, UIWnd>();

    /// <summary>
    /// The windows showing, in the order they were shown.
    /// </summary>
    private static readonly List<UIFlag> s_Showing = new List<UIFlag>();

    /// <summary>
    /// The windows on their way to showing (loading, or waiting for ReadyShow).
    /// </summary>
    private static readonly List<UIFlag> s_Caching = new List<UIFlag>();

    /// <summary>
    /// Shows the window on the UI coroutine; see ShowUIAsync.
    /// </summary>
    public static void ShowUISync(UIFlag flag, object exData = null, params UIFlag[] hideFlags)
    {
        UICoroutine.uiCoroutine.StartCoroutine(ShowUIAsync(flag, exData, hideFlags));
    }

    /// <summary>
    /// Shows the window with exData (creating it the first time), waits until it is ready, then
    /// hides the windows of hideFlags (the window it was opened from). A window already showing is
    /// hidden and shown again with the new data.
    /// </summary>
    public static IEnumerator ShowUIAsync(UIFlag flag, object exData = null, params UIFlag[] hideFlags)
    {
        s_Caching.Add(flag);
        IEnumerator itor = CreateWnd(flag);
        while (itor.MoveNext())
        {
            yield return null;
        }

        UIWnd wnd = GetUIWnd(flag);
        if (wnd == null)
        {
            s_Caching.Remove(flag);
            yield break;
        }

        if (s_Showing.Contains(flag))
        {
            HideWnd(flag, wnd);
        }
        wnd.ReadyShow = false;
        wnd.gameObject.SetActive(true);
        s_Showing.Add(flag);
        wnd.OnShowWnd(new WndData(exData));

        // A window that fills itself from a server reply is ready later; hidden or destroyed
        // meanwhile, it replaces nothing.
        while (wnd != null && !wnd.ReadyShow && s_Showing.Contains(flag))
        {
            yield return null;
        }
        s_Caching.Remove(flag);
        if (wnd == null || !s_Showing.Contains(flag))
        {
            yield break;
        }

        if (hideFlags != null)
        {
            for (int i = 0; i < hideFlags.Length; ++i)
            {
                if (hideFlags[i] != flag)
                {
                    HideUI(hideFlags[i]);
                }
            }
        }
    }

    /// <summary>
    /// Creates the window, hidden, without showing it (its OnAwake has run), so that a scene can
    /// reach it before it shows.
    /// </summary>
    public static IEnumerator PrepareUIAsync(UIFlag flag)
    {
        IEnumerator itor = CreateWnd(flag);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Shows the window and hides every other window showing.
    /// </summary>
    public static IEnumerator SwitchUIAsync(UIFlag flag, object exData)
    {
        List<UIFlag> others = new List<UIFlag>(s_Showing);
        others.Remove(flag);
        IEnumerator itor = ShowUIAsync(flag, exData, others.ToArray());
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Hides the windows that are showing; the others are left as they are.
    /// </summary>
    public static void HideUI(params UIFlag[] flags)
    {
        if (flags == null)
        {
            return;
        }
        for (int i = 0; i < flags.Length; ++i)
        {
            UIWnd wnd = GetUIWnd(flags[i]);
            if (wnd != null && s_Showing.Contains(flags[i]))
            {
                HideWnd(flags[i], wnd);
            }
            else
            {
                s_Showing.Remove(flags[i]);
            }
        }
    }

    /// <summary>
    /// Hides and destroys every window (before a scene change or a new login).
    /// </summary>
    public static void DestoryAllUI()
    {
        HideUI(s_Showing.ToArray());
        foreach (KeyValuePair<UIFlag, UIWnd> kvp in new List<KeyValuePair<UIFlag, UIWnd>>(s_Wnds))
        {
            if (kvp.Value != null)
            {
                kvp.Value.OnDestroyWnd();
                Object.Destroy(kvp.Value.gameObject);
            }
        }
        s_Wnds.Clear();
        s_Showing.Clear();
    }

    public static bool IsUIShowing(UIFlag flag)
    {
        return s_Showing.Contains(flag) && GetUIWnd(flag) != null;
    }

    /// <summary>
    /// True while a show of the window is under way (loading or waiting for the window to be ready).
    /// </summary>
    public static bool IsUICaching(UIFlag flag)
    {
        return s_Caching.Contains(flag);
    }

    /// <summary>
    /// The window if it has been created and not destroyed, showing or not; else null.
    /// </summary>
    public static UIWnd GetUIWnd(UIFlag flag)
    {
        UIWnd wnd;
        if (s_Wnds.TryGetValue(flag, out wnd))
        {
            if (wnd != null)
            {
                return wnd;
            }
            // destroyed by someone else (a level load, a Destroy)
            s_Wnds.Remove(flag);
            s_Showing.Remove(flag);
        }
        return null;
    }

    private static void HideWnd(UIFlag flag, UIWnd wnd)
    {
        s_Showing.Remove(flag);
        wnd.OnHideWnd();
        wnd.NotifyHideWnd();
        wnd.gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads the window's view and creates the window once: active while its Awake and OnAwake run,
    /// then hidden until it is shown.
    /// </summary>
    private static IEnumerator CreateWnd(UIFlag flag)
    {
        if (GetUIWnd(flag) != null)
        {
            yield break;
        }

        string wndName = flag.ToString();
        IEnumerator itor = UIWndLoader.LoadUIWnd(wndName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // another show of the same window may have created it meanwhile
        if (GetUIWnd(flag) != null)
        {
            yield break;
        }

        GameObject prefab = UIWndLoader.GetUIWnd(wndName);
        if (prefab == null)
        {
            Debug.LogError("UIMgr: no view of window " + wndName);
            yield break;
        }
        GameObject go = (GameObject)Object.Instantiate(prefab);
        UIWndLoader.ReleaseUIWnd(wndName);
        go.name = wndName;
        Object.DontDestroyOnLoad(go);

        UIWnd wnd = go.GetComponent<UIWnd>();
        if (wnd == null)
        {
            Debug.LogError("UIMgr: view of window " + wndName + " holds no UIWnd");
            Object.Destroy(go);
            yield break;
        }
        wnd.UIID = flag;
        s_Wnds[flag] = wnd;
        go.SetActive(true);
        wnd.OnAwake();
        go.SetActive(false);
    }
}
