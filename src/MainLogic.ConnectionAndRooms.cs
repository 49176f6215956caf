/*
 * Handles connection, account and room messages for MainLogic: disconnect and reconnect, logout
 * and exit on Esc, role creation and entry into the world, currency refreshes, the room lifecycle,
 * line switching, heartbeats and accepted friend requests. Most handlers cast the incoming
 * GameMsgBase to one server message type and pass its fields to static state such as RoomData,
 * FriendData or the main player's RoleAttr. Scene changes are started as coroutines on
 * MainCoroutine, so a handler returns before the change finishes. Teardown after a disconnect or a
 * role creation clears quest, chat, UI and player data before new data is loaded. After a
 * disconnect, ReconnectLogin is deferred until SwitchingControl's wait ends.
 */
using System;
using UnityEngine;

using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Quest;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Chat;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Logic.Quest;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.UserGuide;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Login;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Quest;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Network.SignIn;
using LoveDance.Client.Network.HeartBeat;
using LoveDance.Client.Network.MonthCard;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.Charge;
using LoveDance.Client.Network.Guide;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.SwitchLine;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Common.Messengers;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// Sends the logout message first; the Yes/No exit prompt appears only when LoginoutCallback
    /// runs.
    /// </summary>
    public static void OnPressEsc()
    {
		PCommonLogic.SendLoginOutMessage(new PCallback(LoginoutCallback));
    }
	
	private static void LoginoutCallback()
	{
		string strContent = SystemTips.GetTipsContent("All_EscPressed");
		// The No button is given a null callback, so declining just closes the box and play goes
		// on.
		GameExitControl.ShowYesNoBox(strContent, OnEscYes,null);
	}

    /// <summary>
    /// Picks the exit path by platform. UCWeb, I4399 and SY37 send one more logout message and then
    /// quit. YYGAME and any platform not listed quit at once. ALIBABA hands the exit to its Android
    /// activity and returns without calling Application.Quit.
    /// </summary>
    static void OnEscYes()
    {
        if (GlobalValue.s_Platform == Platform_Type.UCWeb)
        {
			PCommonLogic.SendLoginOutMessage(new PCallback(LoginoutCallback));
        }
		else if (GlobalValue.s_Platform == Platform_Type.I4399)
		{
			PCommonLogic.SendLoginOutMessage(new PCallback(LoginoutCallback));
		}
		else if (GlobalValue.s_Platform == Platform_Type.ALIBABA)
		{
			PCommonLogic.SendLoginOutMessage(new PCallback(LoginoutCallback));

			// The using blocks dispose the Java class and activity proxies once existGame has been
			// called.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("existGame");
				}
			}
			// Returning here skips Application.Quit, so on this platform closing the app is left
			// to the Java call above.
			return;
		}
		else if (GlobalValue.s_Platform == Platform_Type.YYGAME)
		{
		}
		else if (GlobalValue.s_Platform == Platform_Type.SY37)
		{
			PCommonLogic.SendLoginOutMessage(new PCallback(LoginoutCallback));
		}
        Application.Quit();
    }

    /// <summary>
    /// Stops music, guides and dynamic fonts before choosing between reconnecting at once and
    /// asking the player first.
    /// </summary>
    void OnDisconnect(GameMsgBase msg)
    {        
        MediaPlayerControl.StopMusic();
        ProcGuideControl.HideGuide();
        DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();

        UIFont.ClearDynamicFontImmediate();

        // A disconnect seen while the app was paused resets the flag and goes straight to cleanup,
        // with no prompt to confirm.
        if (MainGame.maingame.ApplicationPause)
        {
            MainGame.maingame.ApplicationPause = false;
            OnDisconnOK();
        }
        else if(ThirdPlatformFlag.s_bSwitchPlayer)
        {
            OnDisconnOK();
        }
        else
        {
            // In every other case nothing is torn down until the player confirms the box.
            string strContent = SystemTips.GetTipsContent("All_Disconnect");
            GameExitControl.ShowYesBox(strContent, OnDisconnOK);            
        }
    }
    /// <summary>
    /// On failure the box has no callback, so no retry happens here. On success the login request
    /// is sent and the switch-player ID flag is cleared.
    /// </summary>
    void OnConnected(GameMsgBase msg)
    {
        GAMEMSG_SYSTEM_connect cMsg = (GAMEMSG_SYSTEM_connect)msg;
        if (!cMsg.m_bSucceed)
        {            
            string strContent = SystemTips.GetTipsContent("All_ConnectFail");
            GameExitControl.ShowYesBox(strContent, null);            
        }
        else
        {
            NetworkMgr.SendLoginMessage();
            ThirdPlatformFlag.s_bSwitchPlayer_ID = false;
        }        
    }
    /// <summary>
    /// Clears quest, extra, main-player, chat and UI state, and stops any novice teaching, before
    /// ReconnectLogin is queued. This means the new login starts with no stale data.
    /// </summary>
    void OnDisconnOK()
    {        
        QuestData.ClearQuestStaticBinData();                
        DestroyExtraData();
        DestroyMainPlayerData();
        ChatData.ClearAdminCache();
        UIMgr.DestoryAllUI();
        // Current may be null between scenes, and only a scene carrying NoviceTeachScene needs
        // stopping.
        if (CSceneBehaviour.Current != null)
        {
            NoviceTeachScene teach = CSceneBehaviour.Current.GetComponent<NoviceTeachScene>();
            if (teach != null)
            {
                teach.StopNoviceTeach();
            }
        }
        SwitchingControl.AttachWaitEnd(ReconnectLogin);
    }

    /// <summary>
    /// The string argument is not used; the logout is deferred until the switching wait ends.
    /// </summary>
    void OnMessageLogout(String rt)
    {
        SwitchingControl.AttachWaitEnd(MessageLogoutListener);
    }

    void MessageLogoutListener()
    {
        // The flag must be set before the logout is sent so that a later OnDisconnect skips the
        // confirmation box and reconnects directly.
        ThirdPlatformFlag.s_bSwitchPlayer = true;
        GameMsg_C2S_PlayerLogout logout = new GameMsg_C2S_PlayerLogout();
        NetworkMgr.SendMsg(logout);
    }

    /// <summary>
    /// Destroys existing UI and player data first, so that _SyncExtraData and entering the world
    /// start from an empty state.
    /// </summary>
    void OnCreateRole(GameMsgBase msg)
    {
        UIMgr.DestoryAllUI();
        DestroyExtraData();
        DestroyMainPlayerData();
        UIFont.ClearDynamicFontImmediate();
        GameMsg_S2C_CreateRoleSuc cMsg = (GameMsg_S2C_CreateRoleSuc)msg;                
        _SyncExtraData(cMsg);
        // The payment string is split on underscores. For example, "1001_7" gives account id
        // "1001" and server id "7", and any further parts are ignored. With fewer than two parts,
        // the ThirdData ids already held stay unchanged.
        string[] strs = cMsg.m_strPayment.Split('_');
        if (strs.Length >= 2)
        {
            ThirdData.m_AccountId = strs[0];
            ThirdData.m_ServerId = strs[1];
        }   
        // Stores ThirdData.m_LastServerId, not the server id just parsed from the payment string.
        SaveLastServer(ThirdData.m_LastServerId);
        // StartCoroutine runs only up to the first yield, so the init requests below go out while
        // entering the world is still underway.
        MainCoroutine.mainCoroutine.StartCoroutine(_EnterTheWorld(cMsg));
        SendInitDataMsg();
    }

    /// <summary>
    /// Fires eight data requests back to back, covering check-in, activities, fresher quest, month
    /// card, CD key, bind activation, long recharge and experience card. It does not wait for any
    /// replies.
    /// </summary>
    void SendInitDataMsg()
    {
        GameMsg_C2S_GetCheckInfo msg = new GameMsg_C2S_GetCheckInfo();
        NetworkMgr.SendMsg(msg);
        GameMsg_C2S_GetAllActivitiesInfo msg1 = new GameMsg_C2S_GetAllActivitiesInfo();
        NetworkMgr.SendMsg(msg1);
        GameMsg_C2S_SendFresherQuest msg2 = new GameMsg_C2S_SendFresherQuest();
        NetworkMgr.SendMsg(msg2);
        GameMsg_C2S_RequestMonthCard msg3 = new GameMsg_C2S_RequestMonthCard();
        NetworkMgr.SendMsg(msg3);
        GameMsg_C2S_GetCDKeyInfo msg4 = new GameMsg_C2S_GetCDKeyInfo();
        NetworkMgr.SendMsg(msg4);
        GameMsg_C2S_GetBindActivationInfo msg5 = new GameMsg_C2S_GetBindActivationInfo();
        NetworkMgr.SendMsg(msg5);
        GameMsg_C2S_GetLongActingRechargeInfo msg6 = new GameMsg_C2S_GetLongActingRechargeInfo();
        NetworkMgr.SendMsg(msg6);
        GameMsg_C2S_ExperienceCardInfo msg7 = new GameMsg_C2S_ExperienceCardInfo();
        NetworkMgr.SendMsg(msg7);
    }

    private void SaveLastServer(int serverId)
    {
        PlayerSetting.LastServerID = serverId;
    }

    /// <summary>
    /// Hides the loading screen and keeps the loading advert from the server for later use on the
    /// role creation path.
    /// </summary>
    void OnRequireRole(GameMsgBase bMsg)
    {
        LoadingControl.ShowLoading(false);
        GameMsg_S2C_RequireCreateRole msg = (GameMsg_S2C_RequireCreateRole)bMsg;        
        SystemManager.SysMgr.m_LoadingAD = msg.m_LoadingAD;
    }    

    /// <summary>
    /// Requests from roles on the blacklist are dropped silently; all others are queued as message
    /// boxes labelled with the requester's name.
    /// </summary>
    void OnBeAskedFor(GameMsgBase msg)
    {        
        GameMsg_S2C_MallMallBeAskedFor cMsg = (GameMsg_S2C_MallMallBeAskedFor)msg;
        bool isBlack = FriendData.IsInBlackList(cMsg.nAskForRoleID);
        if (!isBlack)
        {
            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_AskForBy, cMsg, cMsg.strAskForRoleName);
        }
    }

    /// <summary>
    /// Copies nPt into Pt and m_nMCoinCount into PtTotal. A missing player logs an error, but a
    /// missing RoleAttr is skipped without a log.
    /// </summary>
    void OnRefreshPt(GameMsgBase msg)
    {
		if (msg == null)
		{
			return;
		}
        var cMsg = (GameMsg_S2C_RefreshPt)msg;
        if (cMsg != null)
        {
            var player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                var playerAttr = player.RoleAttr;
                if (playerAttr != null)
                {
                    playerAttr.Pt = cMsg.nPt;
                    playerAttr.PtTotal = cMsg.m_nMCoinCount;
                }
            }
            else
            {
                Debug.LogError("MainLogic OnRefreshPt, NewPlayer can not be null.");
            }
        }
    }

    // 刷新绑定元宝
    void OnRefreshPtBind(GameMsgBase bMsg)
    {
        // Unlike its sibling handlers, this one does not test msg for null, and it logs an error
        // for a missing RoleAttr as well as for a missing player.
        GameMsg_S2C_RefreshPtBind cMsg = (GameMsg_S2C_RefreshPtBind)bMsg;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            PlayerAttr cAttr = player.RoleAttr;
            if (cAttr != null)
            {
                cAttr.PtBind = cMsg.nPtBind;
            }
            else
            {
                Debug.LogError("Refresh bind MB failed. PlayerAttr can not be null.");
            }
        }
        else
        {
            Debug.LogError("MainLogic OnRefreshPtBind, PlayerBase can not be null.");
        }
	}

    /// <summary>
    /// Copies nMoney into the main player's Money. A null message returns early, and a missing
    /// RoleAttr is skipped without a log.
    /// </summary>
    void OnRefreshMoney(GameMsgBase msg)
    {        
		if (msg == null)
		{
			return;
		}
        var cMsg = (GameMsg_S2C_RefreshMoney)msg;
        if (cMsg != null)
        {
            var player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                var attr = player.RoleAttr;
                if (attr != null)
                {
                    attr.Money = cMsg.nMoney;
                }
            }
            else
            {
                Debug.LogError("MainLogic OnRefreshMoney, PlayerBase can not be null.");
            }
        }
    }

    /// <summary>
    /// Copies nChange into the main player's Change, with the same null handling as OnRefreshMoney.
    /// </summary>
    void OnRefreshChange(GameMsgBase msg)
    {        
		if (msg == null)
		{
			return;
		}
        var cMsg = (GameMsg_S2C_RefreshChange)msg;
        if (cMsg != null)
        {
            var player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                var playerAttr = player.RoleAttr;
                if (playerAttr != null)
                {
                    playerAttr.Change = cMsg.nChange;
                }
            }
            else
            {
                Debug.LogError("MainLogic OnRefreshChange, NewPlayer can not be null.");
            }
        }
    }
    
    /// <summary>
    /// Loads the new room into RoomData before switching scenes, so the room scene finds its data
    /// ready.
    /// </summary>
    void OnCreateRoom(GameMsgBase msg)
    {
        GameMsg_S2C_CreateRoomSuc cMsg = (GameMsg_S2C_CreateRoomSuc)msg;
        RoomData.Serialize(cMsg.m_RoomInfo);
        if (cMsg.m_RoomInfo.m_bIsHost)
        {
            // Only the host reports the create-room step to the quest and guide system.
            // DONT_REQUIRE_LISTENER lets the broadcast go out even when no listener is registered.
            Messenger<uint>.Broadcast("QuestFunction", (uint)UserGuideFunctionID.QuickQuest_CreateRoom, MessengerMode.DONT_REQUIRE_LISTENER);
        }
		MainCoroutine.mainCoroutine.StartCoroutine(SwitchToRoom());
    }

	/// <summary>
	/// Saves the male and female default clothes sent by the live lobby into RoomData.
	/// </summary>
	void OnEnterLiveLobbyRes(GameMsgBase msg)
	{
		GameMsg_S2C_EnterLiveLobbyRes msgRes = msg as GameMsg_S2C_EnterLiveLobbyRes;
		RoomData.UpdateDefaultCloth(msgRes.m_MaleDefaultCloth, msgRes.m_FemaleDefaultCloth);
	}

	/// <summary>
	/// Loads the live room data before the coroutine that switches to the live room starts.
	/// </summary>
	void OnCreateLiveRoomSuc(GameMsgBase msg)
	{
		GameMsg_S2C_CreateLiveRoomSuc cMsg = (GameMsg_S2C_CreateLiveRoomSuc)msg;
		RoomData.SerializeLiveRoom(cMsg.m_RoomInfo);
		MainCoroutine.mainCoroutine.StartCoroutine(SwitchToLiveRoom());
	}

    /// <summary>
    /// Auto-match passes true to PrepareRoom, where OnPrepareRoom passes false. It then moves
    /// straight from the lobby to the match stage.
    /// </summary>
    void OnAutoMatch(GameMsgBase msg)
    {
        GameMsg_S2C_PrepareMatch cMsg = (GameMsg_S2C_PrepareMatch)msg;
        RoomData.Serialize(cMsg.m_RoomInfo);
        RoomData.PrepareRoom(true, cMsg.m_nPlayScene, cMsg.m_nPlayMusic, (SongMode)cMsg.m_nPlayMode, (SongLevel)cMsg.m_nPlayLevel, cMsg.m_strCheckKey);
		MainCoroutine.mainCoroutine.StartCoroutine(LobbyUI_Ctrl.lobbycontrol.LobbyToMatch(cMsg.m_szStage));
    }

    /// <summary>
    /// Starts the quit coroutine with the quit type, the destination and any kicked role id, then
    /// unloads the VIP entry effect.
    /// </summary>
    void OnQuitRoom(GameMsgBase msg)
    {        
        GameMsg_S2C_QuitRoomSuc cMsg = (GameMsg_S2C_QuitRoomSuc)msg;
        MainCoroutine.mainCoroutine.StartCoroutine(QuitFromRoom(
			(RoomQuitType)cMsg.m_nQuitType, (RoomQuitTo)cMsg.m_nQuitTo, cMsg.m_nRoleIDKicked));

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            player.UnloadVIPEnterRoomEffect();
        }
        else
        {
            Debug.LogError("MainLogic OnQuitRoom, PlayerBase can not be null.");
        }
    }

    /// <summary>
    /// Reports progress 0 before and 5 after preparing the room data. RoomToMatch then takes over
    /// with the server's countdown time.
    /// </summary>
    void OnPrepareRoom(GameMsgBase msg)
    {
        RequestProgressMsg(0);

        GameMsg_S2C_PrepareRoom cMsg = (GameMsg_S2C_PrepareRoom)msg;
        RoomData.PrepareRoom(false, cMsg.m_nScene, cMsg.m_nMusic, (SongMode)cMsg.m_nMode, (SongLevel)cMsg.m_nLevel, cMsg.m_strCheckKey);
        RequestProgressMsg(5);
       	MainCoroutine.mainCoroutine.StartCoroutine(RoomToMatch(cMsg.m_szStage, cMsg.m_CountDownTime));
    }

    /// <summary>
    /// Marks every dancer as started before RoomStart runs.
    /// </summary>
    void OnStartRoom(GameMsgBase msg)
    {
        RoomData.SyncState(RoleRoomType.Dancer, RoleRoomState.Start);
        RoomData.RoomStart();
    }

    /// <summary>
    /// All dancer results, team marks and heartbeat marks are synced first; RoomEnd is called last
    /// so that it sees complete data.
    /// </summary>
    void OnEndRoom(GameMsgBase msg)
    {
        GameMsg_S2C_EndRoomSuc cMsg = (GameMsg_S2C_EndRoomSuc)msg;
        RoomData.SyncState(RoleRoomType.Dancer, RoleRoomState.End);
        RoomData.SyncMark(RoleRoomType.Dancer, cMsg.m_szDancerPlace, cMsg.m_szDancerGrade, cMsg.m_szDancerMark, cMsg.m_szDancerExp, cMsg.m_szDancerPerfect, cMsg.m_szDancerCool, cMsg.m_szDancerGood, cMsg.m_szDancerBad, cMsg.m_szDancerMiss, cMsg.m_szDancerSpecial);
        RoomData.SyncTeamMark(cMsg.m_szDanceTeamMark);
        RoomData.SyncHeartBeatMark(cMsg.m_HeartBeatMarkInfo);
        RoomData.RoomEnd();
    }

    /// <summary>
    /// Adds the player described in the message to RoomData.
    /// </summary>
    void OnEnterPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_EnterPlayer cMsg = (GameMsg_S2C_EnterPlayer)msg;
        RoomData.EnterPlayer(cMsg.m_PlayerInfo);
    }

    /// <summary>
    /// Removes the leaver by role type and position. A host type other than Null means the leaver
    /// was host and the role moves to the given seat.
    /// </summary>
    void OnQuitPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_QuitPlayer cMsg = (GameMsg_S2C_QuitPlayer)msg;
        RoomData.QuitPlayer((RoleRoomType)cMsg.m_nRoleRoomType, cMsg.m_nRoleRoomPos);        
        if (cMsg.m_nHostRoomType != (int)RoleRoomType.Null)
        {
            //从裁判席转移房主
            RoomData.ReassignHost((RoleRoomType)cMsg.m_nHostRoomType, cMsg.m_nHostRoomPos, (RoleRoomState)cMsg.m_nHostRoomState, cMsg.m_strRoomPwd);
        }
    }

    /// <summary>
    /// Every position in the list shares one role room type, which is the message's
    /// m_nRoleRoomType.
    /// </summary>
    void OnQuitMany(GameMsgBase msg)
    {
        GameMsg_S2C_QuitMany cMsg = (GameMsg_S2C_QuitMany)msg;
        for (int i = 0; i < cMsg.m_lstRoleRoomPos.Count; i++)
        {
            RoomData.QuitPlayer((RoleRoomType)cMsg.m_nRoleRoomType, cMsg.m_lstRoleRoomPos[i]);
        }        
        if (cMsg.m_nHostRoomType != (int)RoleRoomType.Null)
        {
            //从裁判席转移房主
            RoomData.ReassignHost((RoleRoomType)cMsg.m_nHostRoomType, cMsg.m_nHostRoomPos, (RoleRoomState)cMsg.m_nHostRoomState, cMsg.m_strRoomPwd);
        }
    }

    /// <summary>
    /// Applies the room's new name and password, along with the has-password flag.
    /// </summary>
    void OnChangeRoomInfo(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoomInfoSuc cMsg = (GameMsg_S2C_ChangeRoomInfoSuc)msg;
        RoomData.ChangeInfo(cMsg.m_strRoomName, cMsg.m_strRoomPwd, cMsg.m_bHasPwd);
    }

    void OnChangeMusicInfo(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeMusicInfoSuc cMsg = (GameMsg_S2C_ChangeMusicInfoSuc)msg;
        RoomData.ChangeChoosedMusic(cMsg.m_nScene, cMsg.m_nMusic, (SongMode)cMsg.m_nMode, (SongLevel)cMsg.m_nLevel);
    }

    /// <summary>
    /// Moves a role from one type and position to another, applying its new state and team color.
    /// </summary>
    void OnChangeRoleType(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoleRoomTypeSuc cMsg = (GameMsg_S2C_ChangeRoleRoomTypeSuc)msg;
        RoomData.ChangeType((RoleRoomType)cMsg.m_nSrcRoleRoomType, cMsg.m_nSrcRoleRoomPos, (RoleRoomType)cMsg.m_nDesRoleRoomType, cMsg.m_nDesRoleRoomPos, (RoleRoomState)cMsg.m_nRoleRoomState, (RoomTeamColor)cMsg.m_nRoleTeamColor);
    }

    void OnChangeRoleState(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoleRoomStateSuc cMsg = (GameMsg_S2C_ChangeRoleRoomStateSuc)msg;
        RoomData.ChangeState((RoleRoomType)cMsg.m_nRoleRoomType, cMsg.m_nRoleRoomPos, (RoleRoomState)cMsg.m_nRoleRoomState);
    }

    void OnChangeRoomPosState(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoomPosStateSuc cMsg = (GameMsg_S2C_ChangeRoomPosStateSuc)msg;
        RoomData.ChangeRoomPosState((RoleRoomType)cMsg.m_nRoleRoomType, cMsg.m_nRoleRoomPos, (RoomPosState)cMsg.m_nRoomPosState);
    }

    /// <summary>
    /// Acts only when both the new and the old host are given. The new host is assigned before the
    /// old one is dismissed.
    /// </summary>
    void OnSetHostSuc(GameMsgBase msg)
    {
        GameMsg_S2C_PromoteRoomOwnerSuc cMsg = (GameMsg_S2C_PromoteRoomOwnerSuc)msg;
        if (cMsg.m_nNewHostType != (int)RoleRoomType.Null && cMsg.m_nOldHostType != (int)RoleRoomType.Null)
        {
            RoomData.ReassignHost((RoleRoomType)cMsg.m_nNewHostType, cMsg.m_nNewHostPos, (RoleRoomState)cMsg.m_nNewHostState, cMsg.m_strRoomPwd);
            RoomData.DismissOldHost((RoleRoomType)cMsg.m_nOldHostType, cMsg.m_nOldHostPos, (RoleRoomState)cMsg.m_nOldHostState);
        }
    }

    /// <summary>
    /// Only failures show a box; a successful switch needs no action here.
    /// </summary>
    void OnGetSwitchLineRes(GameMsgBase pMsgBase)
    {
        GameMsg_S2C_SwitchLineRes pMsg = (GameMsg_S2C_SwitchLineRes)pMsgBase;
        if (pMsg != null)
        {
            if ((GameMsg_S2C_SwitchLineRes.Resault)pMsg.m_Res != GameMsg_S2C_SwitchLineRes.Resault.Success)
            {
                if ((GameMsg_S2C_SwitchLineRes.Resault)pMsg.m_Res == GameMsg_S2C_SwitchLineRes.Resault.NoLineExist)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("SwitchLine_NoExist"));
                }
                else if ((GameMsg_S2C_SwitchLineRes.Resault)pMsg.m_Res == GameMsg_S2C_SwitchLineRes.Resault.LineFull)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("SwitchLine_Full"));
                }
                else if ((GameMsg_S2C_SwitchLineRes.Resault)pMsg.m_Res == GameMsg_S2C_SwitchLineRes.Resault.NotInSameType)
                {
                    // Between package types, a New package offers to download the full resources,
                    // which goes through OnSwitchLineCallback on Yes. Any other package only shows
                    // a notice.
                    if (CommonValue.s_PackageType == Package_Type.New)
                    {
                        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_NewToNormal", 
							new string[]{"", GlobalValue.PackageSize}), OnSwitchLineCallback);
                    }
                    else
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("UpdateResource_NormalToNew"));
                    }
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("SwitchLine_Error"));
                }
            }            
        }
    }

    void OnSwitchLineCallback()
    {
        GlobalFunc.ShowDownloadPackage();
    }

    /// <summary>
    /// Applies the team mode from the message as the room's dance mode.
    /// </summary>
    void OnSwitchRoomTeamModeSuc(GameMsgBase msg)
    {
        GameMsg_S2C_SwitchRoomTeamModeSuc cMsg = msg as GameMsg_S2C_SwitchRoomTeamModeSuc;
        RoomData.SetDanceMode((RoomDanceMode)cMsg.m_TeamType);
    }

    void OnJoinRoomTeamSuc(GameMsgBase msg)
    {
        GameMsg_S2C_JoinRoomTeamSuc cMsg = msg as GameMsg_S2C_JoinRoomTeamSuc;
        // This message carries only the team, so the local player's own role id from RoomData.Me
        // is used.
        RoomData.SetRoomPlayerTeamInfo(RoomData.Me.RoleID, (RoomTeamColor)cMsg.m_TeamType);
    }

    void OnUpdateRoleRoomTeamInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateRoleRoomTeamInfo cMsg = msg as GameMsg_S2C_UpdateRoleRoomTeamInfo;
        RoomData.SetRoomPlayerTeamInfo(cMsg.m_RoleTeamInfo.m_nRoleID, (RoomTeamColor)cMsg.m_RoleTeamInfo.m_eRoomTeamColor);
    }

    /// <summary>
    /// The dance mode is set before the per-role team list is applied.
    /// </summary>
    void OnUpdateWholeRoomTeamInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateWholeRoomTeamInfo cMsg = msg as GameMsg_S2C_UpdateWholeRoomTeamInfo;
        RoomData.SetDanceMode((RoomDanceMode)cMsg.m_RoomDanceMode);
        RoomData.UpdateWholeRoomTeamInfo(cMsg.m_ListRoleRoomTeamInfo);
    }

    /// <summary>
    /// Replies to each server heartbeat request with one response message.
    /// </summary>
    void OnHeartBeatRequest(GameMsgBase msg)
    {
        GameMsg_HeartBeatResponse responseMsg = new GameMsg_HeartBeatResponse();
        NetworkMgr.SendMsg(responseMsg);
    }

    /// <summary>
    /// Adds the new friend, removes them from the blacklist and posts a system chat hint. Only role
    /// ids above zero are accepted.
    /// </summary>
    void OnAcceptFriendSuc(GameMsgBase pMsg)
    {
        GameMsg_S2C_AcceptApplicationSuc cMsg = (GameMsg_S2C_AcceptApplicationSuc)pMsg;
        FriendMsgInfo info = cMsg.m_FriendInfo;

        if (info.m_nRoleID > 0)
        {
            FriendInfo friendInfo = new FriendInfo();
            friendInfo.SetFriendMsgInfo(info);
            FriendData.AddFriendList(friendInfo);

            //________从黑名单里删除______________
            FriendData.RemoveFromBlackList(info.m_nRoleID);

            string strName = FriendData.GetFriendDisplayName(info.m_nRoleID, info.m_strName);
            string strContent = SystemTips.GetTipsContent("Fri_AddFriendSuc", new string[] { string.Empty, strName });
            AddChatHint(ChatChannel.System, strContent);


            // Broadcasts the friend count after the addition, for quests that track how many
            // friends the player has.
            Messenger<uint>.Broadcast("QuestFriend", (uint)FriendData.m_FriendList.Count, MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else
        {
            // Also reached for a role id of zero, not only negative ones.
            Debug.LogError("Friend Role id can not be negative number.");
        }
    }

    void OnAcceptFriendFail(GameMsgBase pMsg)
    {
        GameMsg_S2C_AcceptApplicationFail cMsg = (GameMsg_S2C_AcceptApplicationFail)pMsg;
        // The server's error string is used as the key for the tips text.
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(cMsg.m_strError));
    }

    /// <summary>
    /// Same steps as OnAcceptFriendSuc for when the other side accepts, except that a non-positive
    /// role id is ignored without a log.
    /// </summary>
    void OnNotityHasBeenAcceptedMsg(GameMsgBase pMsg)
    {
        GameMsg_S2C_NotifyHasBeenAccepted cMsg = (GameMsg_S2C_NotifyHasBeenAccepted)pMsg;
        FriendMsgInfo info = cMsg.m_FriendInfo;

        if (info.m_nRoleID > 0)
        {
            FriendInfo friendInfo = new FriendInfo();
            friendInfo.SetFriendMsgInfo(info);
            FriendData.AddFriendList(friendInfo);

            //________从黑名单里删除______________
            FriendData.RemoveFromBlackList(info.m_nRoleID);

            string strName = FriendData.GetFriendDisplayName(info.m_nRoleID, info.m_strName);
            string strContent = SystemTips.GetTipsContent("Fri_AddFriendSuc", new string[] { string.Empty, strName });
            AddChatHint(ChatChannel.System, strContent);


            Messenger<uint>.Broadcast("QuestFriend", (uint)FriendData.m_FriendList.Count, MessengerMode.DONT_REQUIRE_LISTENER);
           
        }
    }
}
