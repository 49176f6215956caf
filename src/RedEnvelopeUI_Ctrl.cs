/*
 * Drives the red envelope window: when shown it asks the server for the envelope list and then
 * shows one page of up to five envelopes, or a tip if the player has no dance group, the feature
 * is not open or the list is empty. Server replies come in through network processors registered
 * in Start. They fill the shared RedEnvelopeData, which this window copies into the inner
 * RedEnvelopePage pager. The flag m_InOpenAnimation ties the pieces together: while an opened
 * envelope is animating, list replies are not drawn and new-envelope notices only set
 * m_NeedRequestData, and OnCloseOpenResult settles both afterwards. RedEnvelope_Animation places
 * the item objects, and RedEnvelope_DetailCtrl shows the per-player detail list.
 */
using UnityEngine;
using LoveDance.Client.Network.RedEnvelope;
using LoveDance.Client.Network;
using System.Collections.Generic;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.RedEnvelope;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;

public class RedEnvelopeUI_Ctrl : UIWnd 
{
    [SerializeField]
    private RedEnvelope_DetailCtrl m_DetailCtrl;

    [SerializeField]
    private UICheckboxExtern m_CheckAnonmity;

    [SerializeField]
    private RedEnvelope_Item[] m_RedEnvelopeItem;

    [SerializeField]
    private GameObject m_BtnLeft;

    [SerializeField]
    private GameObject m_BtnRight;

    [SerializeField]
    private UILabel m_LabelFail;

    [SerializeField]
    private GameObject m_RedEnvelope;

    [SerializeField]
    private RedEnvelope_Animation m_RedEnvelopeAnimation;

    //是否已经加载过红包列表
    private bool m_HasInitList = false;
    //动画过程中
    private bool m_InOpenAnimation = false;
    /// <summary>
    /// Item that is playing the open animation; set by OnOpenRedEnvelopeResult and cleared by
    /// OnCloseOpenResult.
    /// </summary>
    private RedEnvelope_Item m_CurRedEnvelopeItem = null;
    //动画过程中没有获取到数据需要重新请求
    private bool m_NeedRequestData = false;
    /// <summary>
    /// Pager over a copy of the envelope list, five entries per page.
    /// </summary>
    private RedEnvelopePage m_RedEnvelopePage = new RedEnvelopePage(5);

    public override void OnShowWnd(WndData wndData)
    {
        // Paired with RemoveEventListener in OnHideWnd, so the notice is only handled while the
        // window is shown.
        AddEventListener();
        m_InOpenAnimation = false;
        // Cleared so that the first list reply after showing plays the deal-in animation again.
        m_HasInitList = false;
        m_RedEnvelopeAnimation.Init();
        m_DetailCtrl.Init();
        m_RedEnvelope.SetActive(false);
        m_LabelFail.gameObject.SetActive(false);
        m_BtnLeft.gameObject.SetActive(false);
        m_BtnRight.gameObject.SetActive(false);
        // Without a dance group no request is sent and only the tip is shown.
        if (!MyDanceGroupData.HasDanceGroup)
            ShowRedEnvelopeFail(SystemTips.GetTipsContent("RedEnvelope_NoDanceGroup"));
        else
            RequestRedEnvelopeList();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        RemoveEventListener();
        base.OnHideWnd();
    }
    /// <summary>
    /// 领取红包动画结束
    /// </summary>
    public void OnCloseOpenResult()
    {
        m_InOpenAnimation = false;
        // The item's move, scale and rotate tweens are stopped before the reference is dropped.
        if (null != m_CurRedEnvelopeItem)
        {
            iTween.Stop(m_CurRedEnvelopeItem.gameObject);
            m_CurRedEnvelopeItem = null;
        }
        // If no notice arrived during the animation, the cached list is redrawn in place;
        // otherwise a fresh list is requested and drawn when the reply arrives.
        if (!m_NeedRequestData)
        {
            Refresh();
        }
        else
        {
            RequestRedEnvelopeList();
        }
        m_NeedRequestData = false;
    }

    private void RequestRedEnvelopeList()
    {
        GameMsg_C2S_GetRedEnvelopeList msg = new GameMsg_C2S_GetRedEnvelopeList();
        NetworkMgr.SendMsg(msg);
    }

    private void Refresh()
    {
        // Re-copies the shared list and redraws the current page without the deal-in animation.
        // The page number is kept across refreshes.
        m_RedEnvelopePage.Init(RedEnvelopeData.RedEnvelopeDataInstance.m_ListRedEnvelopeInfo);
        List<RedEnvelopeInfo> showList = m_RedEnvelopePage.GetPageRedEnvelopeList(m_RedEnvelopePage.CurPage);
        if (showList.Count == 0)
            ShowRedEnvelopeFail(SystemTips.GetTipsContent("RedEnvelope_NoRedEnvelope"));
        else
            ShowRedEnvelope(showList, RedEnvelope_Animation.ShowRedEnvelopeType.Direct);
    }

    private void AddEventListener()
    {
        Messenger<string>.AddListener("OnNewRedEnvelopeNotice", NewRedEnvelopeNotice);
    }

    private void RemoveEventListener()
    {
        Messenger<string>.RemoveListener("OnNewRedEnvelopeNotice", NewRedEnvelopeNotice);
    }

    private void NewRedEnvelopeNotice(string senderName)
    {
        // A notice during the open animation is deferred, so the list is not redrawn under the
        // animating item.
        if (!m_InOpenAnimation)
            RequestRedEnvelopeList();
        else
            m_NeedRequestData = true;
    }
 
    void Start ()
    {
        // Registered once in Start, so replies are handled for the component's lifetime, not only
        // while the window is shown.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRedEnvelopeListResult, OnGetRedEnvelopListResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenRedEnvelopeResult, OnOpenRedEnvelopeResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateAnonymity, OnUpdateAnonymity);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRedEnvelopeDetailResult, OnGetRedEnvelopeDetailResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRedEnvelopeDetailFail, OnGetRedEnvelopeDetailFail);
        // Unlike the Messenger notice, this server notice requests the list even during an open
        // animation; the reply is then not drawn until the animation ends.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NewRedEnvelopeNotice, OnNewRedEnvelopeNotice);
    }

    private void OnActivateAnonmity()
    {
        // The checkbox is not changed here; it follows the server's answer through
        // OnUpdateAnonymity.
        GameMsg_C2S_SetAnonymity msg = new GameMsg_C2S_SetAnonymity();
        NetworkMgr.SendMsg(msg);
    }

    private void OnUpdateAnonymity(GameMsgBase msg)
    {
        SetCheckAnonmity();
    }

    private void SetCheckAnonmity()
    {
        // Mirrors the cached anonymity flag into the checkbox.
        m_CheckAnonmity.CheckedInstantly = RedEnvelopeData.RedEnvelopeDataInstance.Aonoymity;
    }

    private void OnGetRedEnvelopListResult(GameMsgBase msg)
    {
        // The first reply after showing plays the deal-in animation; later replies update the
        // shared data and are shown by Refresh.
        if (!m_InOpenAnimation && !m_HasInitList)
        {
            SetCheckAnonmity();
            // A closed feature shows the not-open tip and leaves m_HasInitList false.
            if (RedEnvelopeData.RedEnvelopeDataInstance.IsOpen)
            {
                m_RedEnvelopePage.Init(RedEnvelopeData.RedEnvelopeDataInstance.m_ListRedEnvelopeInfo);
                // Always starts at page 0 on first display; GetPageRedEnvelopeList also resets the
                // pager's current page.
                List<RedEnvelopeInfo> showList = m_RedEnvelopePage.GetPageRedEnvelopeList(0);
                if (showList.Count == 0)
                    ShowRedEnvelopeFail(SystemTips.GetTipsContent("RedEnvelope_NoRedEnvelope"));
                else
                {
                    // Set only for a non-empty list, so after an empty first reply the next reply
                    // still takes this branch and plays the deal-in animation.
                    m_HasInitList = true;
                    ShowRedEnvelope(showList, RedEnvelope_Animation.ShowRedEnvelopeType.Animation);
                }
            }
            else
                ShowRedEnvelopeFail(SystemTips.GetTipsContent("RedEnvelope_NoOpen"));
        }
        else if (!m_InOpenAnimation)
        {
            SetCheckAnonmity();
            Refresh();
        }
    }
    //没有获取到数据
    private void ShowRedEnvelopeFail(string str)
    {
        m_RedEnvelope.SetActive(false);
        m_LabelFail.gameObject.SetActive(true);
        m_LabelFail.text = str;
        m_BtnLeft.SetActive(false);
        m_BtnRight.SetActive(false);
    }

    private void OnOpenRedEnvelopeResult(GameMsgBase msg)
    {
        GameMsg_S2C_OpenRedEnvelopeResult result = msg as GameMsg_S2C_OpenRedEnvelopeResult;
        if (null != result)
        {
            // The envelope is looked up among the visible item slots by ID; if it is not on the
            // current page, the result is ignored and no animation starts.
            m_CurRedEnvelopeItem = GetRedEnvelopeItem(result.m_RedEnvelopeId);
            if (null != m_CurRedEnvelopeItem && null != m_RedEnvelopeAnimation)
            {
                m_CurRedEnvelopeItem.ShowOpenResult(result);
                // Set before the animation starts so that list replies and notices arriving
                // meanwhile are held back until OnCloseOpenResult.
                m_InOpenAnimation = true;
                m_RedEnvelopeAnimation.ShowRedEnvelopeOpenAnimation(m_CurRedEnvelopeItem.gameObject);
            }
        }
    }

    private void OnGetRedEnvelopeDetailResult(GameMsgBase msg)
    {
        GameMsg_S2C_GetRedEnvelopeDetailResult result = msg as GameMsg_S2C_GetRedEnvelopeDetailResult;
        if (null != result)
        {
            m_DetailCtrl.ShowDetail(result);
        }
    }

    private void OnGetRedEnvelopeDetailFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetRedEnvelopeDetailFail result = msg as GameMsg_S2C_GetRedEnvelopeDetailFail;
        if (null != result)
        {
            // The error code, converted to text, is used directly as the tip key.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent ("" + result.m_ErrorCode.ToString()), null);
        }
    }

    private void OnNewRedEnvelopeNotice(GameMsgBase msg)
    {
        GameMsg_S2C_NewRedEnvelopeNotice result = msg as GameMsg_S2C_NewRedEnvelopeNotice;
        if (null != result)
        {
            GameMsg_C2S_GetRedEnvelopeList sendMsg = new GameMsg_C2S_GetRedEnvelopeList();
            NetworkMgr.SendMsg(sendMsg);        
        }
    }

    private void ShowRedEnvelope(List<RedEnvelopeInfo> listRedEnvelopeInfo, RedEnvelope_Animation.ShowRedEnvelopeType showType)
    {
        m_RedEnvelope.SetActive(true);
        m_LabelFail.gameObject.SetActive(false);
        // The caller has already fetched the page, which updated the pager's current page, so
        // these flags describe the page being shown.
        m_BtnLeft.SetActive(m_RedEnvelopePage.HasPre());
        m_BtnRight.SetActive(m_RedEnvelopePage.HasNext());
        for (int i = 0; i < listRedEnvelopeInfo.Count; ++i)
        {
            // Entries beyond the number of item slots are skipped; pages hold at most five
            // entries.
            if (i < m_RedEnvelopeItem.Length)
                m_RedEnvelopeItem[i].InitItem(listRedEnvelopeInfo[i], this);
        }
        ShowRedEnvelopeAnimation(listRedEnvelopeInfo.Count, showType);
    }

    private void ShowRedEnvelopeAnimation(int count, RedEnvelope_Animation.ShowRedEnvelopeType showType)
    {
        m_RedEnvelopeAnimation.ShowRedEnvelopeAnimation(count, showType);
    }

    private void OnClickClose()
    {
        UIMgr.HideUI(UIID);
    }

    private void OnClickLeft()
    {
        // Pre and Next move the current page before fetching it, so each click shifts one page and
        // replays the deal-in animation.
        ShowRedEnvelope(m_RedEnvelopePage.Pre(), RedEnvelope_Animation.ShowRedEnvelopeType.Animation);
    }

    private void OnClickRight()
    {
        ShowRedEnvelope(m_RedEnvelopePage.Next(), RedEnvelope_Animation.ShowRedEnvelopeType.Animation);
    }

    private RedEnvelope_Item GetRedEnvelopeItem(uint id)
    {
        // Linear search by envelope ID over the item slots; returns null when no slot matches.
        for (int i = 0; i < m_RedEnvelopeItem.Length; ++i)
        {
            if (m_RedEnvelopeItem[i].RedEnvelopeID == id)
                return m_RedEnvelopeItem[i];
        }
        return null;
    }

    // 红包当前页
    private class RedEnvelopePage
    {
        /// <summary>
        /// With 5 per page and 12 entries, page 0 covers indices 0–4 and page 2 covers indices
        /// 10–11.
        /// </summary>
        int m_PerPageCount;
        int m_CurPage = 0;
        List<RedEnvelopeInfo> m_ListRedEnvelopeInfo = new List<RedEnvelopeInfo>();
        public RedEnvelopePage(int perPageCount)
        {
            m_CurPage = 0;
            m_PerPageCount = perPageCount;
        }

        public int CurPage
        {
            get { return m_CurPage; }
        }

        public void Init(List<RedEnvelopeInfo> listRedEnvelopeInfo)
        {
            // Copies rather than keeps the given list, so later changes to the shared data only
            // take effect at the next Init.
            m_ListRedEnvelopeInfo.Clear();
            m_ListRedEnvelopeInfo.AddRange(listRedEnvelopeInfo);
        }

        public List<RedEnvelopeInfo> Pre()
        {
            return GetPageRedEnvelopeList(--m_CurPage);
        }

        public List<RedEnvelopeInfo> Next()
        {
            return GetPageRedEnvelopeList(++m_CurPage);
        }

        public bool HasPre()
        {
            return m_CurPage > 0;
        }

        public bool HasNext()
        {
            // With 5 per page and 12 entries: on page 1, 10 < 12 gives true; on page 2, 15 < 12
            // gives false.
            return (m_CurPage + 1) * m_PerPageCount < m_ListRedEnvelopeInfo.Count;
        }

        public List<RedEnvelopeInfo> GetPageRedEnvelopeList(int page)
        {
            // Fetching a page also makes it the current page, which HasPre and HasNext then read.
            m_CurPage = page;
            int index = page * m_PerPageCount;
            int endIndex = (page + 1) * m_PerPageCount;
            // The end index is clamped to the list length, so the last page may be short.
            if (endIndex > m_ListRedEnvelopeInfo.Count)
                endIndex = m_ListRedEnvelopeInfo.Count;
            List<RedEnvelopeInfo> list = new List<RedEnvelopeInfo>();
            for (int i = index; i < endIndex; ++i)
            {
                list.Add(m_ListRedEnvelopeInfo[i]);
            }
            return list;
        }
    }
}
