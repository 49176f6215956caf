/*
 * Shows the player's collected handbook entries in a popup that scales in and out. OnShow animates
 * the content panel with iTween. When the grow-in finishes, iTween calls RequestMyCollect by name,
 * and that method sends the request to the server. The reply handler registered in Start builds
 * the entry list through a CollectHandbookSeed and fills the grid. It also copies the list into a
 * linked list, so a clicked item can be found and passed to the detail view as a node.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Logic.Handbook;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Handbook;
using LoveDance.Client.Data.Handbook;

public class HandbookUI_MyCollectCtrl : NetMonoBehaviour, IHandbookUI_LibraryHandler
{
    #region

    /// <summary>
    /// Rebuilt from every server reply in the same order as the grid, so OnClickItem can find the
    /// node of whatever entry was clicked.
    /// </summary>
    private LinkedList<CHandbookInfo> m_LinkedListHandbookInfo = new LinkedList<CHandbookInfo>();

    #endregion

    void Start()
    {
        // Registers OnGetMyCollect as the processor for the server's reply to the request sent by
        // RequestMyCollect.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestMyCollectHandbook, OnGetMyCollect);
    }

    [SerializeField]
    GameObject mContent;

    [SerializeField]
    GameObject mLabelNoneCollect;

    [SerializeField]
    HandbookUI_ClothLibraryGrid mGrid;

    [SerializeField]
    GameObject mScrollBar;

    void Awake()
    {
        // Awake runs before Start, so the grid already reports clicks back to OnClickItem before
        // any reply can fill it.
        mGrid.SetHandler(this);
    }

    /// <summary>
    /// 窗口初始化
    /// </summary>
    public void OnInit()
    {
        // Starts the content at 0.001 scale so the first OnShow(true) visibly grows it to full
        // size.
        mContent.transform.localScale = Vector3.one * 0.001f;
    }

    public void OnShow(bool bShow)
    {
        // The empty-collection label stays hidden until a reply arrives with zero entries.
        mLabelNoneCollect.SetActive(false);

        Hashtable itHash = new Hashtable();
        itHash.Add("time", 0.3f);
        itHash.Add("islocal", true);

        if (bShow)
        {
            // The scroll bar stays hidden while the panel grows; RequestMyCollect turns it back on
            // once the scale reaches one.
            mScrollBar.SetActive(false);

            itHash.Add("easetype", iTween.EaseType.easeOutBounce);
            itHash.Add("scale", Vector3.one);
            // iTween calls the method named by oncomplete on this object by message, which is how
            // the private RequestMyCollect can be reached; renaming it would silently stop the
            // request.
            itHash.Add("oncompletetarget", gameObject);
            itHash.Add("oncomplete", "RequestMyCollect");
        }
        else
        {            
            itHash.Add("easetype", iTween.EaseType.easeInBack);
            // Closing shrinks the panel to 0.0001 and has no completion callback, so hiding sends
            // nothing to the server.
            itHash.Add("scale", Vector3.one * 0.0001f);
        }

        iTween.ScaleTo(mContent, itHash);
    }

    #region 请求我的收藏服务器消息
    private void RequestMyCollect()
    {
        mScrollBar.SetActive(true);
        GameMsg_C2S_RequestMyCollectHandbook msg = new GameMsg_C2S_RequestMyCollectHandbook();
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 获取我的收藏
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetMyCollect(GameMsgBase msg)
    {
        // A message of any other type fails the cast and is ignored.
        GameMsg_S2C_RequestMyCollectHandbook recvmsg = msg as GameMsg_S2C_RequestMyCollectHandbook;
        if (recvmsg != null)
        {
            IHandbookSeed seed = new CollectHandbookSeed(recvmsg.mListCollectHandbook);
            List<CHandbookInfo> vListInfo = seed.GetHandbookInfoList();
            mGrid.RefreshGrid(vListInfo);
            // The grid and the linked list get the same list instance, so every clicked grid item
            // can be matched to a node.
            RefreshHandbookLinkedList(vListInfo);

            // Checks the raw server list, not vListInfo, to decide whether the panel is empty.
            mLabelNoneCollect.SetActive(recvmsg.mListCollectHandbook.Count == 0);
        }
    }

    #endregion

    void OnClickClose()
    {
        OnShow(false);
    }

    public void OnDragItem()
    {
    }

    /// <summary>
    /// 图鉴点击Item
    /// </summary>
    /// <param name="handbookInfo"></param>
    public void OnClickItem(CHandbookInfo handbookInfo)
    {
        if (handbookInfo != null)
        {
            // LinkedList.Find returns the first node whose value equals the argument by default
            // equality; an entry not in the latest reply opens nothing.
            LinkedListNode<CHandbookInfo> curNode = m_LinkedListHandbookInfo.Find(handbookInfo);
            if (curNode != null)
            {
                mDetailCtrl.OnShow(curNode);
            }
        }
    }

    [SerializeField]
    HandbookUI_DetailCtrl mDetailCtrl;

    private void RefreshHandbookLinkedList(List<CHandbookInfo> list)
    {
        // Cleared first so the list holds only the latest reply, never entries from an earlier
        // one.
        m_LinkedListHandbookInfo.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            m_LinkedListHandbookInfo.AddLast(list[i]);
        }
    }
}
