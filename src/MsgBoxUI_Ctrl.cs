using UnityEngine;

/// <summary>
/// The message box (UIFlag.UI_MsgBox): the notices (MsgBoxUI_Normal), the news (MsgBoxUI_News) and
/// the social messages (MsgBoxUI_Sns), one page shown at a time; it opens on the notices.
/// </summary>
public class MsgBoxUI_Ctrl : UIWnd
{
    [SerializeField]
    private MsgBoxUI_Normal m_Normal;
    [SerializeField]
    private MsgBoxUI_News m_News;
    [SerializeField]
    private MsgBoxUI_Sns m_Sns;

    public override void OnShowWnd(WndData wndData)
    {
        OnClick_Normal();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        m_Normal.ClearNormal();
        base.OnHideWnd();
    }

    private void OnClick_Normal()
    {
        ShowPage(m_Normal.gameObject);
        m_Normal.InitNormal();
    }

    private void OnClick_News()
    {
        ShowPage(m_News.gameObject);
        m_News.InitNews();
    }

    private void OnClick_Sns()
    {
        ShowPage(m_Sns.gameObject);
        m_Sns.InitSns();
    }

    private void OnClick_Close()
    {
        UIMgr.HideUI(UIID);
    }

    private void ShowPage(GameObject page)
    {
        m_Normal.gameObject.SetActive(page == m_Normal.gameObject);
        m_News.gameObject.SetActive(page == m_News.gameObject);
        m_Sns.gameObject.SetActive(page == m_Sns.gameObject);
    }
}
