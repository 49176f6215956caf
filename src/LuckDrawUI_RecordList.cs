/*
 * Toggles a lucky-draw record list. Opening it asks the server for the records, and the response
 * handler refills a pooled grid with one LuckDrawUI_RecordItem per record. A blocking collider
 * stays enabled while the list is shown; OnClickBlocking and hiding the owning window both close
 * the list through OnHideUI.
 */
using UnityEngine;
using LoveDance.Client.Network.LuckDraw;
using LoveDance.Client.Network;
using System.Collections.Generic;
using LoveDance.Client.Common;

public class LuckDrawUI_RecordList : NetMonoBehaviour 
{

    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    [SerializeField]
    private UISimpleGrid m_ItemsGrid;

    [SerializeField]
    private GameObject m_Preb;

    [SerializeField]
    private PlayMakerFSM m_FSM;

    [SerializeField]
    private UIWnd m_BelongUI;

    [SerializeField]
    private BoxCollider m_BoxColliderBlocking;

    private bool m_HasShow;
    private DragpanelItemCache<LuckDrawUI_RecordItem> m_ItemCache;
    
	// Use this for initialization
	void Start () 
    {
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RequestRecordListRes, OnGetRecordList);
        m_BelongUI.AddHideWndHanlder(OnHideUI);
	}

    // 点击记录按钮
    public void OnClickRecord()
    {
        // Requests only on opening; the flag is read before it flips, so every open fetches a
        // fresh list.
        if (!m_HasShow)
        {
            RequestRecordList();

        }
        m_HasShow = !m_HasShow;
        m_BoxColliderBlocking.enabled = m_HasShow;
    }

    private void OnHideUI()
    {
        if (m_HasShow)
        {

            // The FSM gets its OnClick event only if the list was shown, so hiding while closed
            // only resets the flag and collider.
            m_FSM.SendEvent("OnClick");
        }
        m_HasShow = false;
        m_BoxColliderBlocking.enabled = false;
    }

    // 向服务端发送获取记录请求
    private void RequestRecordList()
    {
        GameMsg_C2S_RequestRecordList msg = new GameMsg_C2S_RequestRecordList();
        NetworkMgr.SendMsg(msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RequestRecordListRes);
        
    }

    // 收到记录请求
    private void OnGetRecordList(GameMsgBase msg)
    {
        GameMsg_S2C_RequestRecordListRes getListRes = msg as GameMsg_S2C_RequestRecordListRes;
        // Messages of any other type are ignored.
        if (getListRes != null)
        {
            InitItemList(getListRes.m_RecordList);
        }
    }
    
    // 初始化y记录列表
    private void InitItemList(List<LuckDrawRecordInfo> itemList)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<LuckDrawUI_RecordItem>(m_Preb, m_ItemsGrid);
        }
        // Releases the rows from the previous response before one row per record is taken, in list
        // order.
        m_ItemCache.ResetCache();

        for (int i = 0; i < itemList.Count; i++)
        {
            LuckDrawUI_RecordItem recordItem = m_ItemCache.OccupyItem();

            recordItem.SetRecordInfo(itemList[i]);
        }

        m_ParentPanel.ResetPosition();
    }

    // 点击透明遮拦
    private void OnClickBlocking()
    {
        OnHideUI();
    }
}
