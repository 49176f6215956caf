/*
 * Runs the friends window, which has several tabs: friends, blacklist, playmates, chat partners,
 * player search and nearby players. All tabs share the m_curFriendType field. Tab click handlers
 * set it and then either rebuild from local FriendData lists or send a request to the server. The
 * server messages registered in Start come back into the handlers, and those handlers refresh only
 * the tab that is still selected. The nearby-player tab filters the list through four toggle
 * sprites and rebuilds a pooled grid. It also limits server refreshes with a four-second coroutine
 * cooldown.
 */
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Network.SystemSetting;
using System.Collections.Generic;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using HutongGames.PlayMaker;
using System.Collections;
using LoveDance.Client.Logic;

public class FriendUI_Ctrl : UIWnd
{
    [SerializeField]
    UICheckboxExtern myFriendCheckBox;
    [SerializeField]
    UICheckboxExtern blackFriendCheckBox;
    [SerializeField]
    UICheckboxExtern playMateCheckBox;
    [SerializeField]
    UICheckboxExtern chatFriendCheckBox;
    [SerializeField]
    FriendUI_OptionList friendUI_OptionList;
    [SerializeField]
    GameObject m_FriendListDragPanel;
    [SerializeField]
    GameObject m_FindPlayerControl;
    [SerializeField]
    UIInput m_FindPlayerText;
    [SerializeField]
    UILabel m_MyRoleID;
    [SerializeField]
    GameObject m_OtherTitle;
    [SerializeField]
    FriendUI_Notes ReworkNotes;

    [SerializeField]
    PlayerUI_Ctrl resultUI_Ctrl;

    [SerializeField]
    GameObject m_1_4chooseItems;

    [SerializeField]
    GameObject nearbyPlayerPrefab;
    [SerializeField]
    GameObject m_NearbyPlayers;

    [SerializeField]
    UISimpleGrid recordNearPlayerGrid;

    [SerializeField]
    UIDraggablePanel m_NearPlayerListDragPanel;
    [SerializeField]
    UICheckboxExtern nearbyPlayerCheckBox;
    [SerializeField]
    UISprite showFriendBG;
    [SerializeField]
    UISprite showStrangerBG;
    [SerializeField]
    UISprite showMenBG;
    [SerializeField]
    UISprite showWomenBG;

    [SerializeField]
    FriendUI_ItemList m_FriendList;

    /// <summary>
    /// Pool of nearby-player grid items. It is created lazily, both in Start and in
    /// InitNearbyPlayerList, so either one can run first.
    /// </summary>
    DragpanelItemCache<NearbyPlayerUI_Item> m_ItemCache;
    //Refresh CD
    bool isCoolDown = true;
    /// <summary>
    /// Number of items pre-created in the pool when the window starts.
    /// </summary>
    int nearbyPlayer_m_InitCount = 20;
    /// <summary>
    /// The selected tab. InitList, RefreshList and InitNearbyPlayerList ignore calls for any other
    /// type, so late server replies for a tab the user has left do nothing.
    /// </summary>
    FriendType m_curFriendType = FriendType.FriendList;
    /// <summary>
    /// State machines that the find-player tab inspects when it is unchecked; see OnFindPlayer.
    /// </summary>
    public List<PlayMakerFSM> m_FSMs = new List<PlayMakerFSM>();
    /// <summary>
    /// Stays false until the find-player tab has been checked once. This keeps the FSM loop in
    /// OnFindPlayer from running on an uncheck that comes before any check.
    /// </summary>
    bool isInitFindPlayer = false;
    /// <summary>
    /// Creates and fills the pool with nearbyPlayer_m_InitCount items, then resets it, so later
    /// OccupyItem calls can reuse those objects. Network handlers are registered here, once per
    /// component, not in OnShowWnd.
    /// </summary>
    void Start()
    {
        m_FindPlayerText.text = string.Empty;
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<NearbyPlayerUI_Item>(nearbyPlayerPrefab, recordNearPlayerGrid);
        }
        for (int i = 0; i < nearbyPlayer_m_InitCount; i++)
        {
            m_ItemCache.OccupyItem();
        }
        RegisterNetMsg();
        m_ItemCache.ResetCache();
    }

    /// <summary>
    /// Resets the window each time it opens. SetCurFriendTypeState must run before InitList,
    /// because InitList returns early unless m_curFriendType already equals the type it is given.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        HideFunction();
        isCoolDown = true;
        friendUI_OptionList.HideObject();
        resultUI_Ctrl.gameObject.SetActive(false);
        SetCurFriendTypeState(FriendType.FriendList);
        InitList(FriendType.FriendList);
        InitNearbyPlayerCheckBox();
        base.OnShowWnd(wndData);
    }

    #region FriendList
    /// <summary>
    /// Routes every friend, blacklist and temp-list change notice to OnUpdateCurFriendResult, and
    /// search and nearby-player replies to their own handlers.
    /// </summary>
    void RegisterNetMsg()
    {
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_DeleteFriend_Suc,
            OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_DelFriendNotifyOnline,
            OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_ADDBLACKLISTSUCC,
            OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_ADDBLACKLISTSUCC,
            OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_UpdateTempListNotifyOnline,
            OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_UpdateTempListResult,
            OnUpdateCurFriendResult);  
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_UpdateBlackListResult,
            OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_UpdateFriendListResult,
            OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_UpdateBlackListNotifyOnline,
            OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_UpdateFriendListNotifyOnline,
            OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc,
            OnTempPlayerSuc);//交谈/玩伴 列表
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_GetTempListPlayerInfoFail,
            OnTempPlayerFail);//玩伴 列表

        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_FindPlayerResult,
            OnFindPlayerResult);
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_FindPlayerFail,
            OnFindPlayerFail);
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_NearbyPlayers,
            OnGetNearbyPlayers);

    }

    /// <summary>
    /// Shows the nearby-player tab only when the LBS function switch is on.
    /// </summary>
    void HideFunction()
    {
        nearbyPlayerCheckBox.gameObject.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LBS));
    }

    /// <summary>
    /// Turns a search failure into a tip box. For the cooldown error, the remaining seconds are
    /// split into zero-padded minutes and seconds. For example, m_coolTime 125 becomes "02" and
    /// "05". Any other error code is looked up directly as a tip key.
    /// </summary>
    void OnFindPlayerFail(GameMsgBase pMsg)
    {
        GameMsg_S2C_FindPlayerFail msg = pMsg as GameMsg_S2C_FindPlayerFail;

        string errTipStr = string.Empty;
        if (msg.m_strError == "FindPlayer_CoolDown")
        {
            int minute = msg.m_coolTime / 60;
            int second = msg.m_coolTime % 60;

            errTipStr = SystemTips.GetTipsContent(msg.m_strError, System.String.Empty, minute.ToString("D2"), second.ToString("D2"));
        }
        else
            errTipStr = SystemTips.GetTipsContent(msg.m_strError);

        TipsBoxMgr.ShowOKTipsBox(errTipStr, null);
    }
    /// <summary>
    /// Opens the result panel with the returned player list and the text that was searched.
    /// </summary>
    void OnFindPlayerResult(GameMsgBase pMsg)
    {
        GameMsg_S2C_FindPlayerResult msg = (GameMsg_S2C_FindPlayerResult )pMsg;
        resultUI_Ctrl.gameObject.SetActive(true);
        resultUI_Ctrl.InitPlayerList(msg.list, m_FindPlayerText.text);
    }

    /// <summary>
    /// The search tab shows no friend list, so list-change notices are ignored while it is
    /// selected. On any other tab the selected list is rebuilt without resetting it.
    /// </summary>
    void OnUpdateCurFriendResult(GameMsgBase pMsg)
    {
        if (m_curFriendType == FriendType.FindPlayer)
            return;

        RefreshList(m_curFriendType);
    }

    /// <summary>
    /// Maps the server's list type back to a tab, then refreshes. RefreshList drops the update if
    /// the user has already switched away.
    /// </summary>
    void OnTempPlayerSuc(GameMsgBase pMsg)
    {
        GameMsg_S2C_GetTempListPlayerOnlineInfoSuc msg = (GameMsg_S2C_GetTempListPlayerOnlineInfoSuc)pMsg;

        FriendType nType = GetRefreshType((FriendTempType)msg.m_nListType);
        RefreshList(nType);
    }

    /// <summary>
    /// A failed temp-list fetch still refreshes the tab, using whatever FriendData already holds.
    /// </summary>
    void OnTempPlayerFail(GameMsgBase pMsg)
    {
        GameMsg_S2C_GetTempListPlayerOnlineInfoFail msg = (GameMsg_S2C_GetTempListPlayerOnlineInfoFail)pMsg;

        FriendType nType = GetRefreshType((FriendTempType)msg.m_nListType);
        RefreshList(nType);
    }

    //更新 list 中的item
    FriendType GetRefreshType(FriendTempType fType)
    {
        switch (fType)
        {
            case FriendTempType.ChatMate:
                return FriendType.ChatFriend;
            case FriendTempType.PlayMate:
                return FriendType.PlayerMate;
            default:
                return FriendType.FriendList;
        }
    }

    /// <summary>
    /// Full rebuild of the item list, used when the window opens. RefreshList, below, updates the
    /// existing list instead.
    /// </summary>
    void InitList(FriendType nType)
    {
        //处理 同一帧调用UpdateCurFriendResult 和 UpdateTempPlayerResult，引起滑动条重置的问题
        if (nType != m_curFriendType)
            return;

        List<FriendInfo> friendInfolist = GetList(nType);
        if (friendInfolist == null)
        {
            Debug.LogError("Can not get friend list.");
            return;
        }

        m_FriendList.InitFriendList(nType, friendInfolist);
    }

    /// <summary>
    /// Used for server notices and tab clicks. It hands the current data to the item list's refresh
    /// path.
    /// </summary>
    void RefreshList(FriendType nType)
    {
        //处理 同一帧调用UpdateCurFriendResult 和 UpdateTempPlayerResult，引起滑动条重置的问题
        if (nType != m_curFriendType)
            return;

        List<FriendInfo> friendInfolist = GetList(nType);
        if (friendInfolist == null)
        {
            Debug.LogError("Can not get friend list.");
            return;
        }

        m_FriendList.RefreshFriendList(nType, friendInfolist);
    }

    /// <summary>
    /// Friends and blacklist are rebuilt into new lists with online players first and offline
    /// players after, each group keeping its stored order. For example, [A offline, B online, C
    /// offline] becomes [B, A, C]. Null entries are logged and dropped. Playmate and chat lists are
    /// returned as the FriendData lists themselves, unsorted. Other types, such as FindPlayer,
    /// return null.
    /// </summary>
    private List<FriendInfo> GetList(FriendType nType)
    {
        switch (nType)
        {
            case FriendType.FriendList:
                {
                    List<FriendInfo> friendInfoList = new List<FriendInfo>();
                    List<FriendInfo> offLineInfoList = new List<FriendInfo>();
                    List<FriendInfo> tempList = FriendData.m_FriendList;
                    for (int i = 0, icount = tempList.Count; i < icount; i++)
                    {
                        FriendInfo friendInfo = tempList[i];
                        if (friendInfo != null)
                        {
                            if (friendInfo.IsOnLine)
                            {
                                friendInfoList.Add(friendInfo);
                            }
                            else
                            {
                                offLineInfoList.Add(friendInfo);
                            }
                        }
                        else
                        {
                            Debug.LogError("FriendUI_Ctrl GetList FriendList failed.FriendInfo can not be null.");
                        }
                    }
                    for (int i = 0, icount = offLineInfoList.Count; i < icount; i++)
                    {
                        friendInfoList.Add(offLineInfoList[i]);
                    }
                    return friendInfoList;
                }
            case FriendType.BlackList:
                {
                    List<FriendInfo> blackInfoList = new List<FriendInfo>();
                    List<FriendInfo> offLineInfoList = new List<FriendInfo>();
                    List<FriendInfo> tempList = FriendData.m_BlackList;
                    for (int i = 0, icount = tempList.Count; i < icount; i++)
                    {
                        FriendInfo friendInfo = tempList[i];
                        if (friendInfo != null)
                        {
                            if (friendInfo.IsOnLine)
                            {
                                blackInfoList.Add(friendInfo);
                            }
                            else
                            {
                                offLineInfoList.Add(friendInfo);
                            }
                        }
                        else
                        {
                            Debug.LogError(" FriendUI_Ctrl GetList BlackList failed.FriendInfo can not be null.");
                        }
                    }
                    blackInfoList.AddRange(offLineInfoList);
                    return blackInfoList;
                }
            case FriendType.PlayerMate:
                {
                    return FriendData.m_PlayMateList;
                }
            case FriendType.ChatFriend:
                {
                    return FriendData.m_ChatMateList;
                }
            default:
                {
                    return null;
                }
        }
    }

    #endregion

    /// <summary>
    /// Clears the search box before hiding, so the next open starts with empty search text.
    /// </summary>
    void OnSubmitBackBtn()
    {
        m_FindPlayerText.text = string.Empty;
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// Checks the matching tab box and records the type. FindPlayer has no case here, so only the
    /// field changes for it.
    /// </summary>
    void SetCurFriendTypeState(FriendType fType)
    {
        switch (fType)
        {
            case FriendType.FriendList:
                myFriendCheckBox.CheckedInstantly = true;
                break;
            case FriendType.BlackList:
                blackFriendCheckBox.CheckedInstantly = true;
                break;
            case FriendType.PlayerMate:
                playMateCheckBox.CheckedInstantly = true;
                break;
            case FriendType.ChatFriend:
                chatFriendCheckBox.CheckedInstantly = true;
                break;
            case FriendType.NearPlayerList:
                nearbyPlayerCheckBox.CheckedInstantly = true;
                break;
        }
        m_curFriendType = fType;
    }

    /// <summary>
    /// The friend list is held locally, so checking this tab refreshes it straight away with no
    /// server request. Unchecking only hides the title and list panel.
    /// </summary>
    void OnMyFriendClickEvent(bool isChecked)
    {
        m_OtherTitle.SetActive(isChecked);
        m_FriendListDragPanel.SetActive(isChecked);
        if(isChecked)
        {
            m_curFriendType = FriendType.FriendList;
            RefreshList(FriendType.FriendList);
        }
    }

    /// <summary>
    /// Sets the type before sending the request, so that the reply handlers can find the blacklist
    /// tab selected. The client then waits for the success or failure message.
    /// </summary>
    void OnBlackFriendClickEvent(bool isChecked)
    {
        m_OtherTitle.SetActive(isChecked);
        m_FriendListDragPanel.SetActive(isChecked);
        if(isChecked)
        {
            m_curFriendType = FriendType.BlackList;

            GameMsg_C2S_GetBlackListOnlineInfo gameMsg = new GameMsg_C2S_GetBlackListOnlineInfo();
            NetworkMgr.SendMsg(gameMsg);
            MsgWaitControl.StartWaiting(new GameMsgType[]{
                GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc,
		       GameMsgType.MSG_S2C_GetBlackListOnlineInfoFail});
        }
        
    }

    /// <summary>
    /// Asks the server for chat partners' online state with list type 1. The reply reaches
    /// OnTempPlayerSuc or OnTempPlayerFail, which map the type back to this tab.
    /// </summary>
    void OnChatFriendClickEvent(bool isChecked)
    {
        m_OtherTitle.SetActive(isChecked);
        m_FriendListDragPanel.SetActive(isChecked);
        if(isChecked)
        {
            m_curFriendType = FriendType.ChatFriend;
            NetworkMgr.SendMsg(new GameMsg_C2S_GetTempListPlayerOnlineInfo() { m_nListType = 1 });
            MsgWaitControl.StartWaiting(new GameMsgType[]{
                GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc,
                GameMsgType.MSG_S2C_GetTempListPlayerInfoFail});
        }
    }

    /// <summary>
    /// Same request as the chat tab, but with list type 0 for playmates.
    /// </summary>
    void OnPlayMateClickEvent(bool isChecked)
    {
        m_OtherTitle.SetActive(isChecked);
        m_FriendListDragPanel.SetActive(isChecked);
        if(isChecked)
        {
            m_curFriendType = FriendType.PlayerMate;
            GameMsg_C2S_GetTempListPlayerOnlineInfo gameMsg = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
            gameMsg.m_nListType = 0;
            NetworkMgr.SendMsg(gameMsg);
            MsgWaitControl.StartWaiting(new GameMsgType[]{
                GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc,
		       GameMsgType.MSG_S2C_GetTempListPlayerInfoFail});
        }
    }

    /// <summary>
    /// On uncheck, after the tab has been used once, each FSM whose "bool" variable is false gets
    /// an "OnClick" event. Null entries are logged. On check, it selects the search type, shows the
    /// player's own role ID and broadcasts Show_FriendSearchUI.
    /// </summary>
    void OnFindPlayer(bool isChecked)
    {
        if (!isChecked && isInitFindPlayer)
        {
            for (int i = 0, icount = m_FSMs.Count; i < icount; i++)
            {
                PlayMakerFSM fsm = m_FSMs[i];
                if (fsm != null)
                {
                    if (!fsm.FsmVariables.FindFsmBool("bool").Value)
                    {
                        fsm.SendEvent("OnClick");
                    }
                }
                else
                {
                    Debug.LogError("FriendUI_Ctrl OnFindPlayer failed.PlayMakerFSM can not be null.");
                }

            }
        }       
        m_FindPlayerControl.SetActive(isChecked);
        if(isChecked)
        {
            if (!isInitFindPlayer)
            {
                isInitFindPlayer = true;
            }
            m_curFriendType = FriendType.FindPlayer;
            PlayerBase player = CommonLogicData.MainPlayer;
            m_MyRoleID.text = player.RoleAttr.RoleID.ToString();

            Messenger.Broadcast("Show_FriendSearchUI");
        }        
    }

    /// <summary>
    /// Sends a player search built from the current mode. In ID mode the text must parse as uint.
    /// Text such as "12a" or "-5" shows an input error and clears the box, and the player's own ID
    /// is refused locally. In name mode the name is sent with four filter indices taken from
    /// m_searchCurrentItems positions 0 to 3.
    /// </summary>
    void OnClickFindPlayer()
    {
        if (string.IsNullOrEmpty(m_FindPlayerText.text))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_FindTextEmpty"), null);
            return;
        }

        GameMsg_C2S_FindPlayer gameMsg = new GameMsg_C2S_FindPlayer();
        if (FriendData.m_searchCurrentType == FindFriendType.ID)
        {
            uint userid = 0;
            if (uint.TryParse(m_FindPlayerText.text, out userid))
            {
                if (CommonLogicData.IsMainPlayer(userid))
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_FindNotOneSelf"), null);
                    m_FindPlayerText.text = string.Empty;
                }
                else
                {
                    gameMsg.m_nFindFriendTypeIndex = (byte)FriendData.m_searchCurrentType;
                    gameMsg.m_nFindRoleID = userid;
                    NetworkMgr.SendMsg(gameMsg);
                    MsgWaitControl.StartWaiting(new GameMsgType[]{
                        GameMsgType.MSG_S2C_FindPlayerFail,
                        GameMsgType.MSG_S2C_FindPlayerResult});
                }
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_FindInputErr"), null);
                m_FindPlayerText.text = string.Empty;
            }
        }
        else
        {
            gameMsg.m_nFindFriendTypeIndex = (byte)FriendData.m_searchCurrentType;
            gameMsg.m_strFindRoleName = m_FindPlayerText.text;
            gameMsg.m_nFindLevelIndex = FriendData.m_searchCurrentItems[0];
            gameMsg.m_nFindSexIndex = FriendData.m_searchCurrentItems[1];
            gameMsg.m_nFindAgeIndex = FriendData.m_searchCurrentItems[2];
            gameMsg.m_nFindConstellationIndex = FriendData.m_searchCurrentItems[3];
            NetworkMgr.SendMsg(gameMsg);
            MsgWaitControl.StartWaiting(new GameMsgType[]{
                GameMsgType.MSG_S2C_FindPlayerFail,
                GameMsgType.MSG_S2C_FindPlayerResult});
        }
    }

    /// <summary>
    /// Stores one search filter choice. The FindFriendNameType value is used as the array index, so
    /// it must line up with the positions OnClickFindPlayer reads.
    /// </summary>
    public void SetSearchItem(FindFriendNameType nameType, byte index)
    {
        FriendData.m_searchCurrentItems[(int)nameType] = index;
    }

    /// <summary>
    /// Changing the mode clears the box, because ID text and name text are not interchangeable. The
    /// four filter choices are only shown in name mode. Choosing the same mode again changes
    /// nothing.
    /// </summary>
    public void SetSearchType(FindFriendType type)
    {
        if(FriendData.m_searchCurrentType != type)
        {
            m_FindPlayerText.text = string.Empty;
            FriendData.m_searchCurrentType = type;
            m_1_4chooseItems.SetActive(type == FindFriendType.Name);
        }
    }

    /// <summary>
    /// Runs only while the nearby tab is selected. ResetCache returns all pooled items before they
    /// are filled again from the filtered list. Null players are logged and skipped. If OccupyItem
    /// returns null, that player is skipped too. The drag panel is then reset to its start
    /// position.
    /// </summary>
    void InitNearbyPlayerList()
    {
        if (m_curFriendType != FriendType.NearPlayerList)
            return;
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<NearbyPlayerUI_Item>(nearbyPlayerPrefab, recordNearPlayerGrid);
        }
        m_ItemCache.ResetCache();
        if (nearbyPlayerPrefab != null)
        {
            List<NearbyPlayer> plist = GetNearbyPlayerList();
            if(plist != null)
            {
                for (int i = 0; i < plist.Count; i++)
                {
                    NearbyPlayer player = plist[i];
                    if (player == null)
                    {
                        Debug.LogError("FriendUI_Ctrl FriendItem friendInfo can not be null.");
                        continue;
                    }

                    NearbyPlayerUI_Item item = m_ItemCache.OccupyItem();
                    if (item != null)
                    {
                        item.Init(player, friendUI_OptionList, FriendType.NearPlayerList);
                    }
                }
               
                m_NearPlayerListDragPanel.ResetPosition();
            }
        }
        else
        {
            Debug.LogError("FriendUI_Ctrl nearbyPlayer can not be null.");
        }
    }

    /// <summary>
    /// Filters a copy of FriendData.m_nearbyPlayerList, so the stored list is left unchanged. A
    /// player is removed if any matching toggle sprite is inactive. For example, with the women
    /// sprite hidden, a player whose m_nSex is 2 is removed even if they are a friend.
    /// </summary>
    List<NearbyPlayer> GetNearbyPlayerList()
    {
        List<NearbyPlayer> preList = new List<NearbyPlayer>(FriendData.m_nearbyPlayerList);

        List<NearbyPlayer> tempList = FriendData.m_nearbyPlayerList;
        for (int i = 0, count = tempList.Count; i < count; i++)
        {
            NearbyPlayer tempPlayer = tempList[i];
            if (tempPlayer != null)
            {
                if ((!showFriendBG.gameObject.activeSelf && !tempPlayer.isStranger)
                    || (!showStrangerBG.gameObject.activeSelf && tempPlayer.isStranger)
                    || (!showMenBG.gameObject.activeSelf && (tempPlayer.m_nSex == 1))
                    || (!showWomenBG.gameObject.activeSelf && (tempPlayer.m_nSex == 2)))
                {
                    preList.Remove(tempPlayer);
                }    
            }
        }

        return preList;
    }

    /// <summary>
    /// Nearby players are only fetched when the AutoReply setting exists and is non-zero. If it is
    /// zero, a disabled tip is shown. If the key is absent, nothing happens beyond showing the
    /// panel. A server request starts the cooldown, and clicks within four seconds rebuild from the
    /// cached list instead.
    /// </summary>
    void OnNearPlayerClickEvent(bool isChecked)
    {
        m_NearbyPlayers.SetActive(isChecked);
        if (isChecked)
        {
            friendUI_OptionList.HideObject();
            m_curFriendType = FriendType.NearPlayerList;
            if(PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)PlayerSet.AutoReply))
            {
                if (PlayerSetting.m_SomePlayerSetting[(byte)PlayerSet.AutoReply] != 0)
                {
                    if (isCoolDown)//冷却机制
                    {
                        isCoolDown = false;
                        StartCoroutine(CoolDown(4f));
                        NetworkMgr.SendMsg(new GameMsg_C2S_GetNearbyPlayers { m_LBSGetInfoType = 1 });//1.首次打开界面,2.拉取更多
                        MsgWaitControl.StartWaiting(new GameMsgType[]{
                            GameMsgType.MSG_S2C_NearbyPlayers});
                    }
                    else
                    {
                        InitNearbyPlayerList();
                    }
                }
                else
                {
                    string tips = SystemTips.GetTipsContent("LBS_Disabled");
                    TipsBoxMgr.ShowOKTipsBox(tips, null);
                }
            } 
        }
    }

    /// <summary>
    /// Re-enables server refreshes for the nearby tab after the given number of seconds.
    /// </summary>
    IEnumerator CoolDown(float time)
    {
        yield return new WaitForSeconds(time);
        isCoolDown = true;
    }

    /// <summary>
    /// Ensures at least one of each filter pair is on, restoring both if both were saved as off. It
    /// then mirrors the saved settings onto the toggle sprites that GetNearbyPlayerList reads.
    /// </summary>
    void InitNearbyPlayerCheckBox()
    {
        if(!PlayerSetting.ShowFriends && !PlayerSetting.ShowStrangers)
        {
            PlayerSetting.ShowFriends = true;
            PlayerSetting.ShowStrangers = true;
        }
        if (!PlayerSetting.ShowMen && !PlayerSetting.ShowWomen)
        {
            PlayerSetting.ShowMen = true;
            PlayerSetting.ShowWomen = true;
        }

        showFriendBG.gameObject.SetActive(PlayerSetting.ShowFriends);
        showStrangerBG.gameObject.SetActive(PlayerSetting.ShowStrangers);
        showMenBG.gameObject.SetActive(PlayerSetting.ShowMen);
        showWomenBG.gameObject.SetActive(PlayerSetting.ShowWomen);
    }

    /// <summary>
    /// Rebuilds the grid only for replies of info type 1, which is the type OnNearPlayerClickEvent
    /// requests.
    /// </summary>
    void OnGetNearbyPlayers(GameMsgBase pMsg)
    {
        GameMsg_S2C_NearbyPlayers msg = pMsg as GameMsg_S2C_NearbyPlayers;
        if (msg.m_LBSGetInfoType == 1)
        {
            InitNearbyPlayerList();
        }
    }

    /// <summary>
    /// Toggles the friends filter only while the strangers filter is on, so the pair can never both
    /// be off. The saved setting and the sprite change together, then the grid is rebuilt.
    /// </summary>
    void OnShowFriends()
    {
        if (showStrangerBG.gameObject.activeSelf)
        {
            bool isActive = !showFriendBG.gameObject.activeSelf;
            PlayerSetting.ShowFriends = isActive;
            showFriendBG.gameObject.SetActive(isActive);
            InitNearbyPlayerList();
        }
    }

    /// <summary>
    /// Mirror of OnShowFriends: strangers can be toggled only while friends are shown.
    /// </summary>
    void OnShowStrangers()
    {
        if (showFriendBG.gameObject.activeSelf)
        {
            bool isActive = !showStrangerBG.gameObject.activeSelf;
            PlayerSetting.ShowStrangers = isActive;
            showStrangerBG.gameObject.SetActive(isActive);
            InitNearbyPlayerList();
        }
    }

    /// <summary>
    /// Women can be toggled only while men are shown, keeping at least one sex filter on.
    /// </summary>
    void OnShowWomen()
    {
        if (showMenBG.gameObject.activeSelf)
        {
            bool isActive = !showWomenBG.gameObject.activeSelf;
            PlayerSetting.ShowWomen = isActive;
            showWomenBG.gameObject.SetActive(isActive);
            InitNearbyPlayerList();
        }
    }

    /// <summary>
    /// Men can be toggled only while women are shown.
    /// </summary>
    void OnShowMen()
    {
        if (showWomenBG.gameObject.activeSelf)
        {
            bool isActive = !showMenBG.gameObject.activeSelf;
            PlayerSetting.ShowMen = isActive;
            showMenBG.gameObject.SetActive(isActive);
            InitNearbyPlayerList();
        }
    }
}
