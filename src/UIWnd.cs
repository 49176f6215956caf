using System.Collections.Generic;
using LoveDance.Client.Common;

/// <summary>
/// Base of the windows that UIMgr opens by their UIFlag. UIMgr calls OnAwake once after creating the
/// window, OnShowWnd each time it is shown, OnHideWnd when it is hidden and OnDestroyWnd before it is
/// destroyed. A window is ready once m_bReadyShow is set: the base OnShowWnd sets it at once; a
/// window that fills itself later (after a server reply) sets it itself, and UIMgr waits for it
/// before hiding the windows the new one replaces.
/// </summary>
public class UIWnd : NetMonoBehaviour
{
    protected bool m_bReadyShow = false;

    private UIFlag m_UIID = UIFlag.None;
    private readonly List<Callback> m_HideWndHandlers = new List<Callback>();

    /// <summary>
    /// The flag the window was opened by.
    /// </summary>
    public UIFlag UIID
    {
        get { return m_UIID; }
        set { m_UIID = value; }
    }

    public bool ReadyShow
    {
        get { return m_bReadyShow; }
        set { m_bReadyShow = value; }
    }

    public virtual void OnAwake()
    {
    }

    public virtual void OnShowWnd(WndData wndData)
    {
        m_bReadyShow = true;
    }

    public virtual void OnHideWnd()
    {
    }

    public virtual void OnDestroyWnd()
    {
    }

    /// <summary>
    /// The handler is called each time the window is hidden (parts of the window that must let go
    /// of something when it closes).
    /// </summary>
    public void AddHideWndHanlder(Callback handler)
    {
        if (handler != null && !m_HideWndHandlers.Contains(handler))
        {
            m_HideWndHandlers.Add(handler);
        }
    }

    /// <summary>
    /// Called by UIMgr after OnHideWnd.
    /// </summary>
    internal void NotifyHideWnd()
    {
        Callback[] handlers = m_HideWndHandlers.ToArray();
        for (int i = 0; i < handlers.Length; ++i)
        {
            handlers[i]();
        }
    }
}
