/*
 * Drives the room screen: it keeps the room header, song panel, start area, team selector, invite
 * panel, per-seat action menu and the 3D room scene in step with the server. OnAwake registers a
 * handler for each room-related server reply, and OnShowWnd/OnHideWnd attach and detach the shared
 * docks and new-guide listeners around each showing. User actions go out as Request* methods or
 * click handlers that send client messages. Replies come back to the On* handlers, which mostly
 * re-read the shared RoomData state rather than the message body and redraw the affected widgets
 * and seats. A static reference lets other code reach the live instance.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network.VIP;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Network.SystemSetting;

#region 房间UI控制界面
/// <summary>
/// Window controller for a room; the single live instance is published through the static
/// roomcontrol property between OnAwake and OnDestroyWnd.
/// </summary>
public class RoomUI_Control : UIWnd
{
    [SerializeField]
    RoomUI_RoomInfomation m_RoomInfo;
    [SerializeField]
    RoomUI_StageInfomation m_StageInfo;
    [SerializeField]
    RoomUI_StartAreaControl m_StartArea;
    [SerializeField]
    RoomUI_RoomInfomationSet m_RoomInfoSet;
    [SerializeField]
    RoomUI_Invite m_Invite;
    [SerializeField]
    RoomUI_PlayerAction m_ActUI;
    [SerializeField]
    RoomUI_TeamSelect m_TeamSelectUI;
    [SerializeField]
    RoomUI_PlayerPosition[] m_PlayerPos;
    [SerializeField]
    Camera m_MainCamera;
    [SerializeField]
    ChatUI_HSCtrl chatUI_HSCtrl;
    [SerializeField]
    Transform m_MediaPlayerDock;
    [SerializeField]
    Transform m_NewGuideStartDock;
    [SerializeField]
    Transform m_NewGuideStartTL;
    [SerializeField]
    Transform m_NewGuideStartBR;
    [SerializeField]
    Transform m_NewGuideMusicDock;
    [SerializeField]
    Transform m_NewGuideMusicTL;
    [SerializeField]
    Transform m_NewGuideMusicBR;
    [SerializeField]
    Transform m_NewGuideMallDock;
    [SerializeField]
    Transform m_NewGuideMallTL;
    [SerializeField]
    Transform m_NewGuideMallBR;
    [SerializeField]
    Transform m_NewGuideClose;
    [SerializeField]
    Transform m_MusicBubbleDock;
    [SerializeField]
    Transform m_MsgBoxDock;
    [SerializeField]
    Transform m_PhotoCaptureDock;

    [SerializeField]
    AudioClip m_audioVIPEnterRoom;

    //飞行控制
    [SerializeField]
    Glob_FlyStateControl m_FlyStateCtrl;

    [SerializeField]
    Vehicle_StateControl m_VehicleControl;

    /// <summary>
    /// Created in OnAwake and used only by PlayVIPSound for one-shot VIP entry sounds.
    /// </summary>
    AudioSource m_audioSourceRoom;
	/// <summary>
	/// Static handle set in OnAwake and cleared in OnDestroyWnd, so roomcontrol returns null before
	/// the window wakes and after it is destroyed.
	/// </summary>
	private static RoomUI_Control s_RoomControl = null;
	public static RoomUI_Control roomcontrol
	{
		get { return s_RoomControl; }
	}
	#region UI函数
	/// <summary>
	/// Runs once per instance: it publishes the static handle, adds a private audio source and
	/// wires every room reply message to its handler here, not in OnShowWnd, so the handlers are
	/// registered once rather than on each showing.
	/// </summary>
	public override void OnAwake()
	{
		s_RoomControl = this;
        // HideAndDontSave keeps this runtime-added component out of the hierarchy view and out of
        // saved scenes.
        m_audioSourceRoom = gameObject.AddComponent<AudioSource>();
        m_audioSourceRoom.hideFlags = HideFlags.HideAndDontSave;

        // 网络消息的监听
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_QuitRoomFail, OnQuitRoomFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_StartRoomFail, OnStartRoomFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_EnterPlayer, OnPlayerEnterRoom);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_QuitPlayer, OnPlayerQuitRoom);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeRoomInfoSuc, OnChangeRoomInfoSuc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeRoomInfoFail, OnChangeRoomInfoFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeMusicInfoSuc, OnChangeStageInfoSuc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeMusicInfoFail, OnChangeStageInfoFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc, OnChangePlayerTypeSuc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeRoleRoomTypeFail, OnChangePlayerTypeFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc, OnChangePlayerStateSuc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeRoleRoomStateFail, OnChangePlayerStateFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeRoomPosStateSuc, OnChangeRoomPosStateSuc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeRoomPosStateFail, OnChangeRoomPosStateFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_GetInviteeListSuc, OnGetInviteListSuc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_GetInviteeListFail, OnGetInviteListFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_InvitePlayerSuc, OnInvitePlayerSuc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_InvitePlayerFail, OnInvitePlayerFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_PromoteRoomHostSuc, OnSetHostSuc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_PromoteRoomHostFail, OnSetHostFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc, OnSwitchRoomTeamModeSuc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_SwitchRoomTeamModeFail, OnSwitchRoomTeamModeFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_JoinRoomTeamSuc, OnJoinRoomTeamSuc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_JoinRoomTeamFail, OnJoinRoomTeamFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo, OnUpdateRoleRoomTeamInfo);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo, OnUpdateWholeRoomTeamInfo);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_KickPlayerFail, OnKickPlayerFail);
        // 服务器修改房间颜色成功
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeRoomColor, OnChangeRoomColor);

        // Other-player info is not handled here; it is forwarded unchanged to
        // GlobalFunc.GetOtherPlayerInfo.
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_OtherPlayerInfo, OnGetOtherPlayerInfo);
    }

	/// <summary>
	/// Only the static handle is cleared here; nothing registered in OnAwake is undone in this
	/// method.
	/// </summary>
	public override void OnDestroyWnd()
	{
		s_RoomControl = null;
	}

	/// <summary>
	/// Each showing re-subscribes the two guide events (removed again in OnHideWnd), hides the
	/// sub-panels, refreshes chat, redraws the room when one is set, syncs dancer seats, attaches
	/// shared docks and announces the zone to the server.
	/// </summary>
	public override void OnShowWnd(WndData wndData)
	{
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.AddListener("NewGuide_ShowGuideArrow_MusicChoose", ShowNewGuideArrow);
		m_RoomInfoSet.gameObject.SetActive(false);
        m_Invite.gameObject.SetActive(false);
        m_ActUI.gameObject.SetActive(false);
        ShowScreenChatWindow();
        // A RoomID of 0 or below means no room data to draw, so the header, stage and seat visuals
        // are left as they are; InitPlayerState still runs either way.
        if (RoomData.RoomID > 0)
        {
            ShowRoom();
        }
        InitPlayerState();

        // The media player, message box and photo capture docks attached here are the ones
        // detached in OnHideWnd.
        MediaPlayerControl.AttachMedia(m_MediaPlayerDock);
        MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
        PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock, false);
        EnterZone();
            
        //飞行状态控制下载和激活
        if(m_FlyStateCtrl != null)
        {
            m_FlyStateCtrl.AttachFlyState();
        }

        //交通工具控制下载和激活
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Vehicle))
        {
            // The vehicle control is shown and its state checked only while the Vehicle function
            // switch is on; otherwise it is hidden.
            m_VehicleControl.gameObject.SetActive(true);
            m_VehicleControl.CheckVehicleState();
        }
        else
        {
            m_VehicleControl.gameObject.SetActive(false);
        }     
        // The base call runs last, after all room widgets have been prepared.
        base.OnShowWnd(wndData);
	}

	/// <summary>
	/// Undoes what OnShowWnd attached: the shared docks, bubble tips and guide arrow are detached
	/// and the two Messenger listeners added on show are removed before the base hide runs.
	/// </summary>
	public override void OnHideWnd()
    {
        MediaPlayerControl.DettachMedia();
        MsgBoxUI_BoxCtrl.DettachMsgBox();
        PhotoCaptureControl.DettachPhotoCapture();
        DynamicPrefabMgr.Instance.BubbleTips.Detach();
        HideNewGuideArrow();
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_MusicChoose", ShowNewGuideArrow);
		base.OnHideWnd();
	}
	#endregion

    #region 内部函数

    /// <summary>
    /// 进入区域
    /// </summary>
    void EnterZone()
    {
        // Sent on every OnShowWnd with a fixed location value of 2.
        GameMsg_C2S_EnterZone enterZoneMsg = new GameMsg_C2S_EnterZone();
        enterZoneMsg.m_nLocation = 2;
        NetworkMgr.SendMsg(enterZoneMsg);
    }

    /// <summary>
    /// 显示房间
    /// </summary>
    void ShowRoom()
    {
        // Redraws everything from RoomData: header (id, name, colour, lock, host rights), song
        // panel, start area, the room scene and every seat of both seat types, then the team UI
        // and guide arrow.
        m_RoomInfo.UpdateRoomInfo(RoomData.RoomID, RoomData.RoomName);
        m_RoomInfo.ChangeRoomColor(RoomData.RoomColor);
        m_RoomInfo.UpdateRoomLock(RoomData.HasPwd);
        m_RoomInfo.SetAuthority(RoomData.IsHost);
        m_StageInfo.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel);
        m_StageInfo.SetAuthority(RoomData.IsHost);
        m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
        RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (roomScene != null)
        {
            // The scene part only runs when the current scene has a RoomScene component; the
            // second argument true is passed here but not in OnChangeStageInfoSuc.
            roomScene.ChangeScene(RoomData.ChoosedScene, true);
            // Each of the MAX_POS dancer seats, then each audience seat, is pushed with its
            // RoomData position state plus whether a player sits there (a non-null lookup).
            for (int i = 0; i < RoomData.MAX_POS; i++)
            {
                bool bHasPlayer = false;
                RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                if (player != null)
                {
                    bHasPlayer = true;
                }
                roomScene.ChangePosState(RoleRoomType.Dancer, i, RoomData.GetRoomPosState(RoleRoomType.Dancer, i), bHasPlayer);
            }
            for (int i = 0; i < RoomData.MAX_POS; i++)
            {
                bool bHasPlayer = false;
                RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Audience, i);
                if (player != null)
                {
                    bHasPlayer = true;
                }
                roomScene.ChangePosState(RoleRoomType.Audience, i, RoomData.GetRoomPosState(RoleRoomType.Audience, i), bHasPlayer);
            }
        }
        
        UpdateTeamUI();
        // SongMode.None is passed instead of the chosen mode, so in the GuideTradition step the
        // arrow always points at the music dock from here.
        ShowNewGuideArrow(SongMode.None);
    }
    void ShowScreenChatWindow()
    {
        // Chat refresh is skipped when no chat control is assigned.
        if (chatUI_HSCtrl != null)
        {
            chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
            chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
        }
    }
    /// <summary>
    /// 更新房间主人的显示
    /// </summary>
    void UpdateRoomHostInfo()
    {
        // Called when this client may have become host: it refreshes host rights on header, stage
        // and start area, redraws dancer seats and team UI, and only when RoomData.Me.IsHost shows
        // the "Room_BeHost" tip and the guide arrow.
        m_RoomInfo.SetAuthority(RoomData.IsHost);
        m_StageInfo.SetAuthority(RoomData.IsHost);
        m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
        UpdatePlayerState();
        UpdateTeamUI();
        if (RoomData.Me.IsHost)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_BeHost"));
            ShowNewGuideArrow(SongMode.None);
        }
    }

    /// <summary>
    /// Moves seat anchors to match the given screen positions; only the first min(screenPos.Length,
    /// m_PlayerPos.Length) anchors are touched, e.g. 6 positions for 8 anchors moves anchors 0 to
    /// 5.
    /// </summary>
    public void InitPlayerPos(Vector3[] screenPos)
    {
        for (int i = 0, count = screenPos.Length > m_PlayerPos.Length ? m_PlayerPos.Length : screenPos.Length; i < count; i++)
        {
            // ScreenToWorldPoint takes the screen point's z as distance from the camera; the
            // result's z is then discarded.
            Vector3 pos = m_MainCamera.ScreenToWorldPoint(screenPos[i]);
            // Each anchor keeps its own depth, so only x and y follow the screen position.
            pos.z = m_PlayerPos[i].transform.position.z;
            m_PlayerPos[i].transform.position = pos;
        }
    }

    /// <summary>
    /// Pushes each dancer seat's state, host flag and occupancy to the room scene; an empty seat is
    /// sent RoleRoomState.None, not host and not occupied. Audience seats are not touched.
    /// </summary>
    void InitPlayerState()
    {
        RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (roomScene != null)
        {
            for (int i = 0; i < RoomData.MAX_POS; i++)
            {
                RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                if (roomPlayer != null)
                {
                    roomScene.ChangePlayerState(i, roomPlayer.RoleState, roomPlayer.IsHost, true);
                }
                else
                {
                    roomScene.ChangePlayerState(i, RoleRoomState.None, false, false);
                }
            }
        }
    }

    /// <summary>
    /// Same per-seat dancer refresh as InitPlayerState, called after replies that change player
    /// state, membership or host.
    /// </summary>
    void UpdatePlayerState()
    {
        RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (roomScene != null)
        {
            for(int i = 0; i < RoomData.MAX_POS; i++)
            {
                RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                if (roomPlayer != null)
                {
                    roomScene.ChangePlayerState(i, roomPlayer.RoleState, roomPlayer.IsHost, true);
                }
                else
                {
                    roomScene.ChangePlayerState(i, RoleRoomState.None, false, false);
                }
            }
        }
    }
    #endregion

    #region 发送请求
    /// <summary>
    /// 获取被邀请的玩家列表
    /// </summary>
    public void RequestGetInviteList()
    {
        // The waiting state started next is tied to the success/fail pair of this request, so one
        // of OnGetInviteListSuc or OnGetInviteListFail is expected to follow.
        GameMsg_C2S_GetInviteeList inviteeMessage = new GameMsg_C2S_GetInviteeList();
        NetworkMgr.SendMsg(inviteeMessage);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetInviteeListSuc, GameMsgType.MSG_S2C_GetInviteeListFail);
    }
    /// <summary>
    /// 请求成为观众
    /// </summary>
    public void RequestBeAudience()
    {
        GameMsg_C2S_ChangeRoleRoomType audienceMessage = new GameMsg_C2S_ChangeRoleRoomType();
        audienceMessage.m_nRoleRoomType = (byte)RoleRoomType.Audience;
        NetworkMgr.SendMsg(audienceMessage);
    }
    /// <summary>
    /// 请求成为舞者
    /// </summary>
    public void RequestBeDancer()
    {
        GameMsg_C2S_ChangeRoleRoomType dancerMessage = new GameMsg_C2S_ChangeRoleRoomType();
        dancerMessage.m_nRoleRoomType = (byte)RoleRoomType.Dancer;
        NetworkMgr.SendMsg(dancerMessage);
    }
    /// <summary>
    /// 请求开始房间
    /// </summary>
    public void RequestStartRoom()
    {
        GameMsg_C2S_StartRoom startMessage = new GameMsg_C2S_StartRoom();
        // The room type value of 1 is fixed here, unlike RequestChangeState, which sends
        // RoomData.RoomType.
        startMessage.m_nRoomType = (byte)1;
        NetworkMgr.SendMsg(startMessage);
    }
    /// <summary>
    /// 请求改变状态
    /// </summary>
    /// <param name="ready">是否准备</param>
    public void RequestChangeState(bool ready)
    {
        GameMsg_C2S_ChangeRoleRoomState stateMessage = new GameMsg_C2S_ChangeRoleRoomState();
        stateMessage.m_RoomType = (byte)RoomData.RoomType;
        // True maps to Ready and false to NoReady; the reply lands in OnChangePlayerStateSuc or
        // OnChangePlayerStateFail.
        stateMessage.m_nRoleRoomState = ready ? (byte)RoleRoomState.Ready : (byte)RoleRoomState.NoReady;
        NetworkMgr.SendMsg(stateMessage);
    }
    /// <summary>
    /// 请求邀请玩家
    /// </summary>
    /// <param name="arr"></param>
    public void RequestInvite(object[] arr)
    {
        // arr must hold a List<uint> at index 0 and a boxed byte at index 1; any other types throw
        // InvalidCastException from these casts, and an empty list still sends a message with no
        // invitees.
        List<uint> roleIDs = (List<uint>)arr[0];
        byte inviteType = (byte)arr[1];
        //被邀请列表
        GameMsg_C2S_InvitePlayer message = new GameMsg_C2S_InvitePlayer();
        message.mInviteType = inviteType;
        for (int i = 0; i < roleIDs.Count; i++)
        {
            message.mInviteList.Add(roleIDs[i]);
        }
        NetworkMgr.SendMsg(message);
    }
    /// <summary>
    /// 请求查看名片
    /// </summary>
    /// <param name="roleID"></param>
    public void RequestShowCard(uint roleID)
    {
        MainLogic.RequestViewInfocard(roleID);
    }
    /// <summary>
    /// 请求添加好友
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="roleName"></param>
    /// <param name="roleSex"></param>
    /// <param name="bIsVIP"></param>
    /// <param name="nVIPLevel"></param>
    public void RequestAddFriend(uint roleID, string roleName, byte roleSex,bool bIsVIP, ushort nVIPLevel)
    {
        // Only these five fields are filled into the FriendInfo handed to MainLogic.
        MainLogic.RequestAddFriend(new FriendInfo() { m_nRoleID = roleID,m_strRoleName = roleName,m_nSex = roleSex,m_bIsVIP = bIsVIP, m_nVIPLevel = nVIPLevel});
    }
    /// <summary>
    /// 请求屏蔽玩家
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="roleName"></param>
    public void RequestAddBlack(uint roleID, string roleName)
    {
        // Only id and name are filled in for the block request.
        MainLogic.RequestForbidFriend(new FriendInfo() { m_nRoleID = roleID, m_strRoleName = roleName });
    }
    /// <summary>
    /// 请求向玩家发送私聊消息
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="roleName"></param>
    public void RequestChat(uint roleID, string roleName)
    {
        ChatWndParam param = new ChatWndParam();
        param.m_RoleId = roleID;
        param.m_Name = roleName;
        param.m_Channel = ChatChannel.Private;
        // Opens the chat window on the private channel already aimed at the given role.
        UIMgr.ShowUISync(UIFlag.UI_Chat, param);
    }
    /// <summary>
    /// 请求踢出玩家
    /// </summary>
    /// <param name="roleRoomType"></param>
    /// <param name="roleRoomPos"></param>
    public void RequestKickPlayer(RoleRoomType roleRoomType, int roleRoomPos)
    {
        GameMsg_C2S_KickPlayer message = new GameMsg_C2S_KickPlayer();
        message.m_nRoleRoomType = (byte)roleRoomType;
        // Both type and position are narrowed to byte, so the target seat is named by seat type
        // and index, not by role id.
        message.m_nRoleRoomPos = (byte)roleRoomPos;
        NetworkMgr.SendMsg(message);
    }
    /// <summary>
    /// 请求设置新的房主
    /// </summary>
    /// <param name="roleType"></param>
    /// <param name="rolePos"></param>
    public void RequestSetHost(byte roleType, byte rolePos)
    {
        GameMsg_C2S_PromoteRoomHost message = new GameMsg_C2S_PromoteRoomHost();
        message.m_nNewHostType = roleType;
        message.m_nNewHostPos = rolePos;
        NetworkMgr.SendMsg(message);
        // Like RequestGetInviteList, this waits on the success/fail pair; the reply goes to
        // OnSetHostSuc or OnSetHostFail.
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_PromoteRoomHostSuc, GameMsgType.MSG_S2C_PromoteRoomHostFail);
    }

    public void RequestAddToDanceGroup(uint inviteeId)
    {
        MainLogic.RequestAddToDanceGroup(inviteeId);
    }
    #endregion

    #region 界面响应
    /// <summary>
    /// Seat click handling: clicking another player opens the action menu over that seat; otherwise
    /// an open menu is closed first; otherwise the host toggles the seat between Close and Empty on
    /// the server.
    /// </summary>
    void OnPlayerClick(GameObject obj)
    {
        RoomUI_PlayerPosition playerPos = obj.GetComponent<RoomUI_PlayerPosition>();
        if (playerPos != null)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(playerPos.PlayerType, playerPos.PlayerPos);
            // Clicking an empty seat or your own seat never opens the action menu.
            if (player != null && player != RoomData.Me)
            {
                int index = playerPos.PlayerPos;
                // Audience seats map to anchors after the dancer ones, e.g. audience seat 1 uses
                // m_PlayerPos[5].
                if (playerPos.PlayerType == RoleRoomType.Audience)
                    index += 4;
                m_ActUI.transform.position = m_PlayerPos[index].transform.position;
                m_ActUI.transform.localPosition += playerPos.HeadOffset; //设置设置菜单的偏移（各个位置的光幕大小不一样，需要针对性调用）
                m_ActUI.gameObject.SetActive(true);
                m_ActUI.ClickPlayer(player, RoomData.IsHost);
            }
            else if (m_ActUI.gameObject.activeSelf)
            {
                DisablePlayerSubMenu();
            }
            else if (RoomData.IsHost)//房主点击座位请求开启或关闭该座位
            {
                // The first branch has already taken any other player, so in practice only an
                // empty seat passes this test and sends the toggle.
                if (player == null || player != RoomData.Me)
                {
                    GameMsg_C2S_ChangeRoomPosState message = new GameMsg_C2S_ChangeRoomPosState();
                    message.m_nRoleRoomType = (byte)playerPos.PlayerType;
                    message.m_nRoleRoomPos = (byte)playerPos.PlayerPos;
                    // The new state is the opposite of the current one: Close becomes Empty and
                    // Empty becomes Close; the result arrives in OnChangeRoomPosStateSuc.
                    RoomPosState state = RoomData.GetRoomPosState(playerPos.PlayerType, playerPos.PlayerPos);
                    if (state == RoomPosState.Close)
                    {
                        message.m_nRoomPosState = (byte)RoomPosState.Empty;
                    }
                    else if (state == RoomPosState.Empty)
                    {
                        message.m_nRoomPosState = (byte)RoomPosState.Close;
                    }
                    NetworkMgr.SendMsg(message);
                }
            }
        }
    }
    void OnClickBlock()
    {
        DisablePlayerSubMenu();
    }
    /// <summary>
    /// Disables the menu's actions before hiding its object; public so other widgets can close it.
    /// </summary>
    public void DisablePlayerSubMenu()
    {
        m_ActUI.DisableAct();
        m_ActUI.gameObject.SetActive(false);
    }
    #endregion

    #region 服务器消息响应
    void OnQuitRoomFail(GameMsgBase msg)
    {
        // Each Fail handler here looks up its error string as a SystemTips key and shows the text
        // in an OK box.
        GameMsg_S2C_QuitRoomFail message = (GameMsg_S2C_QuitRoomFail)msg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(message.m_strError));
    }

    void OnStartRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_StartRoomFail message = (GameMsg_S2C_StartRoomFail)msg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(message.m_strError));
    }

    /// <summary>
    /// Seat state for dancers is redrawn first, then only the seat named in the message gets its
    /// scene, curtain colour, VIP sound and VIP effect updates.
    /// </summary>
    void OnPlayerEnterRoom(GameMsgBase msg)
    {
        GameMsg_S2C_EnterPlayer message = (GameMsg_S2C_EnterPlayer)msg;
        UpdatePlayerState();
        RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (roomScene != null)
        {
            bool bHasPlayer = false;
            RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos((RoleRoomType)message.m_PlayerInfo.m_nRoleType, message.m_PlayerInfo.m_nRolePos);
            if (roomPlayer != null)
            {
                bHasPlayer = true;
            }
            // Occupancy comes from a RoomData lookup, so the seat is drawn as occupied only if
            // RoomData already lists a player there.
            roomScene.ChangePosState((RoleRoomType)message.m_PlayerInfo.m_nRoleType, message.m_PlayerInfo.m_nRolePos, RoomData.GetRoomPosState((RoleRoomType)message.m_PlayerInfo.m_nRoleType, message.m_PlayerInfo.m_nRolePos), bHasPlayer);
            // 设置对应光幕的颜色
            roomScene.SetLightCurtainState(message.m_PlayerInfo.m_nRolePos, (RoomTeamColor)message.m_PlayerInfo.m_nRoleTeamColor);
            // The sound is decided from the message's VIP flag and level; the effect is loaded
            // only if RoomData can find the player by role id.
            PlayVIPSound(message.m_PlayerInfo.m_bIsVIP, message.m_PlayerInfo.m_nVIPLevel);
            PlayerBase player = RoomData.GetRoomPlayerByID(message.m_PlayerInfo.m_nRoleID);
            if (player != null)
            {
                player.LoadVIPEnterRoomEffect();
            }
            
        }
        // The room settings panel is closed whenever someone enters, even when no RoomScene is
        // present.
        m_RoomInfoSet.gameObject.SetActive(false);
    }

    void OnPlayerQuitRoom(GameMsgBase msg)
    {
        GameMsg_S2C_QuitPlayer message = (GameMsg_S2C_QuitPlayer)msg;
        // The message names the new host by seat type and position; if that matches this client,
        // the full host refresh runs, which already includes UpdatePlayerState.
        if (message.m_nHostRoomType == (int)RoomData.Me.RoleType
            && message.m_nHostRoomPos == RoomData.Me.RolePos)
        {//自己成为新的房主
            UpdateRoomHostInfo();
        }
        else
        {
            UpdatePlayerState();
        }
        RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (roomScene != null)
        {
             bool bHasPlayer = false;
            // The vacated seat is looked up again, so it is drawn empty only if RoomData no longer
            // has a player there; its curtain is then reset to RoomTeamColor.NONE.
            RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos((RoleRoomType)message.m_nRoleRoomType, message.m_nRoleRoomPos);
            if (roomPlayer != null)
            {
                bHasPlayer = true;
            }
            roomScene.ChangePosState((RoleRoomType)message.m_nRoleRoomType, message.m_nRoleRoomPos, RoomData.GetRoomPosState((RoleRoomType)message.m_nRoleRoomType, message.m_nRoleRoomPos), bHasPlayer);
            // 设置对应光幕的颜色
            roomScene.SetLightCurtainState(message.m_nRoleRoomPos, RoomTeamColor.NONE);
        }
    }

    void OnChangeRoomInfoSuc(GameMsgBase msg)
    {
        // Takes name, id and lock state from RoomData, not from msg.
        m_RoomInfo.UpdateRoomInfo(RoomData.RoomID, RoomData.RoomName);
        m_RoomInfo.UpdateRoomLock(RoomData.HasPwd);
    }

    /// <summary>
    /// 修改房间颜色
    /// </summary>
    /// <param name="msg"></param>
    void OnChangeRoomColor(GameMsgBase msg)
    {
        // Colour is read from RoomData as well; the message body is not used.
        m_RoomInfo.ChangeRoomColor(RoomData.RoomColor);
        
    }

    void OnChangeRoomInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoomInfoFail message = (GameMsg_S2C_ChangeRoomInfoFail)msg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(message.m_strError));
    }

    void OnChangeStageInfoSuc(GameMsgBase msg)
    {
        // Redraws the song panel, swaps the scene, refreshes team UI and re-aims the guide arrow
        // with the newly chosen song mode.
        m_StageInfo.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel);
        RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (roomScene != null)
        {
            roomScene.ChangeScene(RoomData.ChoosedScene);
        }
        UpdateTeamUI();
        ShowNewGuideArrow(RoomData.ChoosedSongMode);
    }

    void OnChangeStageInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeMusicInfoFail message = (GameMsg_S2C_ChangeMusicInfoFail)msg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(message.m_strError));
    }

    void OnChangePlayerTypeSuc(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoleRoomTypeSuc message = (GameMsg_S2C_ChangeRoleRoomTypeSuc)msg;
        // The start area is rebuilt only when the destination seat is this client's current seat,
        // meaning this client is the one who moved.
        if (message.m_nDesRoleRoomType == (int)RoomData.Me.RoleType
            && message.m_nDesRoleRoomPos == RoomData.Me.RolePos)
        {
            m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
        }
        RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (roomScene != null)
        {
             // 源座位
            bool bHasPlayer = false;
            // Both the seat left and the seat taken are redrawn, each with occupancy from RoomData
            // and its stored position state.
            RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos((RoleRoomType)message.m_nSrcRoleRoomType, message.m_nSrcRoleRoomPos);
            if (roomPlayer != null)
            {
                bHasPlayer = true;
            }
            roomScene.ChangePosState((RoleRoomType)message.m_nSrcRoleRoomType, message.m_nSrcRoleRoomPos, RoomData.GetRoomPosState((RoleRoomType)message.m_nSrcRoleRoomType, message.m_nSrcRoleRoomPos), bHasPlayer);
            // 目标座位
            bool bHasPlayer2 = false;
            RoomPlayer roomPlayer2 = RoomData.GetPlayerInfoByPos((RoleRoomType)message.m_nDesRoleRoomType, message.m_nDesRoleRoomPos);
            if (roomPlayer2 != null)
            {
                bHasPlayer2 = true;
            }
            roomScene.ChangePosState((RoleRoomType)message.m_nDesRoleRoomType, message.m_nDesRoleRoomPos, RoomData.GetRoomPosState((RoleRoomType)message.m_nDesRoleRoomType, message.m_nDesRoleRoomPos), bHasPlayer2);
            // 切换观众時，设置对应光幕的颜色
            // 切换舞者时，设置其原本位置的对应光幕的颜色
            if ((int)RoleRoomType.Dancer == message.m_nSrcRoleRoomType)
            {
                roomScene.SetLightCurtainState(message.m_nSrcRoleRoomPos, RoomTeamColor.NONE);
            }
            else if ((int)RoleRoomType.Audience == message.m_nSrcRoleRoomType)
            {
                // 由于观众换光幕中时，首先肯定是由舞者变成了观众！因此有必要修改上一步过程中修改的舞者队伍光幕的状态
                roomScene.SetLightCurtainState(message.m_nDesRoleRoomPos, (RoomTeamColor)message.m_nRoleTeamColor);
            }
        }
        // Runs even without a RoomScene, since the role type shown in the team selector may have
        // changed.
        UpdateTeamUI();
    }

    void OnChangePlayerTypeFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoleRoomTypeFail message = (GameMsg_S2C_ChangeRoleRoomTypeFail)msg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(message.m_strError));
    }

    void OnChangePlayerStateSuc(GameMsgBase msg)
    {
        // The start area is redrawn from this client's current state whoever changed state,
        // followed by all dancer seats.
        m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
        UpdatePlayerState();
    }

    void OnChangePlayerStateFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoleRoomStateFail message = (GameMsg_S2C_ChangeRoleRoomStateFail)msg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(message.m_strError));
    }

    void OnChangeRoomPosStateSuc(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoomPosStateSuc message = (GameMsg_S2C_ChangeRoomPosStateSuc)msg;
        RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (roomScene != null)
        {
            bool bHasPlayer = false;
            RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos((RoleRoomType)message.m_nRoleRoomType, message.m_nRoleRoomPos);
            if (roomPlayer != null)
            {
                bHasPlayer = true;
            }
            // Unlike other seat redraws, the new position state is taken from the message rather
            // than from RoomData.
            roomScene.ChangePosState((RoleRoomType)message.m_nRoleRoomType, message.m_nRoleRoomPos, (RoomPosState)message.m_nRoomPosState, bHasPlayer);
        }
    }

    void OnChangeRoomPosStateFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoomPosStateFail message = (GameMsg_S2C_ChangeRoomPosStateFail)msg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(message.m_strError));
    }

    void OnGetInviteListSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetInviteeListSuc message = (GameMsg_S2C_GetInviteeListSuc)msg;
        // Both lists are filled before the panel is activated and InitInvite runs, so InitInvite
        // sees the fresh data.
        m_Invite.ResetInviteRandomList(message.m_InviteeInfoList);
        m_Invite.ResetInviteFriendList(FriendData.m_FriendList, InviteeType.Room);

        m_Invite.gameObject.SetActive(true);
        m_Invite.InitInvite();
    }

    void OnGetInviteListFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetInviteeListFail message = (GameMsg_S2C_GetInviteeListFail)msg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(message.m_strError));
    }

    void OnInvitePlayerSuc(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteSuc"));
        // The invite panel closes only after the server confirms the invitation.
        m_Invite.gameObject.SetActive(false);
    }

    void OnInvitePlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_InvitePlayerFail message = (GameMsg_S2C_InvitePlayerFail)msg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(message.m_strError));
        // The panel is shown again after a failure so the selection can be retried.
        m_Invite.gameObject.SetActive(true);
    }

    void OnSetHostSuc(GameMsgBase msg)
    {
        UpdateRoomHostInfo();
    }

    void OnSetHostFail(GameMsgBase msg)
    {
        // Cast to the PromoteRoomOwnerFail type while the handler is registered for
        // MSG_S2C_PromoteRoomHostFail.
        GameMsg_S2C_PromoteRoomOwnerFail message = (GameMsg_S2C_PromoteRoomOwnerFail)msg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(message.m_strError));
    }

    void OnSwitchRoomTeamModeSuc(GameMsgBase msg)
    {
        UpdateTeamUI();
    }

    void OnSwitchRoomTeamModeFail(GameMsgBase msg)
    {
        // The as cast yields null for any other message type, which would throw on the next line.
        GameMsg_S2C_SwitchRoomTeamModeFail message = msg as GameMsg_S2C_SwitchRoomTeamModeFail;

        // The key is built from the enum member name, e.g. "Room_SwitchTeamMode_" plus the name; a
        // value with no defined member turns into its number instead.
        string key = "Room_SwitchTeamMode_" + (ESwitchDanceRoomTeamModeRes)message.m_ErrorType;

        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(key));
    }

    void OnJoinRoomTeamSuc(GameMsgBase msg)
    {
        // Only the current team highlight is refreshed, not the team mode.
        m_TeamSelectUI.SetCurretnTeam(RoomData.Me.RoleType, RoomData.Me.TeamColor, RoomData.Me.IsHost);
    }

    void OnJoinRoomTeamFail(GameMsgBase msg)
    {
        GameMsg_S2C_JoinRoomTeamFail message = msg as GameMsg_S2C_JoinRoomTeamFail;

        // Same key scheme as OnSwitchRoomTeamModeFail, using the join-team result enum.
        string key = "Room_JoinTeam_" + (EJoinDanceRoomTeamRes)message.m_ErrorType;

        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(key));
    }

    void OnUpdateRoleRoomTeamInfo(GameMsgBase msg)
    {
        // Both team info updates simply redraw the team UI from RoomData.
        UpdateTeamUI();
    }

    void OnUpdateWholeRoomTeamInfo(GameMsgBase msg)
    {
        UpdateTeamUI();
    }

    void OnKickPlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_KickPlayerFail message = (GameMsg_S2C_KickPlayerFail)msg;
        // The error string is used as a SystemTips key before display.
        string strContent = SystemTips.GetTipsContent(message.m_strError);
        TipsBoxMgr.ShowOKTipsBox(strContent);
    }

    /// <summary>
    /// 获取其他玩家信息
    /// </summary>
    /// <param name="msg"></param>
    void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        GlobalFunc.GetOtherPlayerInfo(msg);
    }

    #endregion

    /// <summary>
    /// 更新队伍ui
    /// </summary>
    void UpdateTeamUI()
    {
        // Any song mode other than HeartBeat shows the team selector with the room's dance mode
        // and this client's team; HeartBeat hides it.
        if (RoomData.ChoosedSongMode != SongMode.HeartBeat)
        {
            m_TeamSelectUI.gameObject.SetActive(true);
            m_TeamSelectUI.SetTeamMode(RoomData.Me.RoleType,RoomData.DanceMode, RoomData.Me.IsHost);
            m_TeamSelectUI.SetCurretnTeam(RoomData.Me.RoleType, RoomData.Me.TeamColor, RoomData.Me.IsHost);
        }
        else
        {
            // For HeartBeat the host invokes OnSelectFree on the selector before hiding it;
            // DontRequireReceiver avoids an error if no component defines that method.
            if (RoomData.IsHost)
                m_TeamSelectUI.SendMessage("OnSelectFree", SendMessageOptions.DontRequireReceiver);
            m_TeamSelectUI.gameObject.SetActive(false);
        }
    }

    void OnClickSetBtn()
    {
        // The first click while the music guide setting is on turns it off and detaches the bubble
        // tip, so the tip is not shown again on later clicks.
        if (PlayerSetting.MusicGuide)
        {
            PlayerSetting.MusicGuide = false;
            DynamicPrefabMgr.Instance.BubbleTips.Detach();
        }

        UIMgr.ShowUISync(UIFlag.UI_MusicChoose, null);
    }

    /// <summary>
    /// 请求离开房间
    /// </summary>
    void OnClickBackBtn()
    {
        // A ready player who is not host leaves at once; the host or anyone not ready gets a
        // yes/no box whose yes calls DoLeaveRoom.
        if (RoomData.Me.RoleState == RoleRoomState.Ready && !RoomData.Me.IsHost)
        {
            DoLeaveRoom();
        }
        else
        {
            string strContent = SystemTips.GetTipsContent("Room_LeaveRoom");
            TipsBoxMgr.ShowYesNoTipsBox(strContent, DoLeaveRoom);
        }
    }

    void DoLeaveRoom()
    {
        // Sends quit with m_nQuitTo 0, the same message ClickLobbyBtn sends.
        GameMsg_C2S_QuitRoom quitMessage = new GameMsg_C2S_QuitRoom();
        quitMessage.m_nQuitTo = 0;
        NetworkMgr.SendMsg(quitMessage);

    }

    void ClickWorldBtn()
    {
        // Differs from ClickLobbyBtn only in m_nQuitTo being 1.
        GameMsg_C2S_QuitRoom message = new GameMsg_C2S_QuitRoom();
        message.m_nQuitTo = 1;
        NetworkMgr.SendMsg(message);
    }   

    void ClickLobbyBtn()
    {
        GameMsg_C2S_QuitRoom message = new GameMsg_C2S_QuitRoom();
        message.m_nQuitTo = 0;
        NetworkMgr.SendMsg(message);
    }

    void ClickMallBtn()
    {
        // UIID is passed twice as the extra arguments to the mall window.
        UIMgr.ShowUISync(UIFlag.UI_Mall, UIID, UIID);
    }

    /// <summary>
    /// 播放进入房间的音效
    /// </summary>
    /// <param name="bIsVIP"></param>
    /// <param name="nVIPLevel"></param>
    public void PlayVIPSound(bool bIsVIP, ushort nVIPLevel)
    {
        // A sound plays only for a VIP whose level has privilege info with the enter-room sound
        // flag set; a missing info entry plays nothing.
        if (bIsVIP)
        {
            CVIPPrivilegeInfo vipInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nVIPLevel);
            if (vipInfo != null && vipInfo.m_bEnterRoomSoundEffe)
            {
                m_audioSourceRoom.PlayOneShot(m_audioVIPEnterRoom);
            }
        }
    }

    /// <summary>
    /// 请求房间舞蹈模式
    /// </summary>
    /// <param name="mode">舞蹈方式</param>
    /// <param name="teamType">队伍类型</param>
    public void RequestSwitchRoomTeamMode(RoomDanceMode mode, RoomTeamColor teamType)
    {
        // 房主
        if (RoomData.Me.IsHost)
        {
            // Host choosing a different dance mode sends SwitchRoomTeamMode with mode and team;
            // the host keeping the same mode, or any non-host, only sends JoinRoomTeam with the
            // team, so a non-host cannot change the mode from here.
            RoomDanceMode oldMode = RoomData.DanceMode;

            // 不同模式
            if (oldMode != mode)
            {
                GameMsg_C2S_SwitchRoomTeamMode message = new GameMsg_C2S_SwitchRoomTeamMode();

                message.m_TeamMode = (byte)mode;
                message.m_TeamType = (byte)teamType;

                NetworkMgr.SendMsg(message);
            }
            // 同模式
            else
            {
                // 请求队伍切换
                GameMsg_C2S_JoinRoomTeam message = new GameMsg_C2S_JoinRoomTeam();

                message.m_TeamType = (byte)teamType;

                NetworkMgr.SendMsg(message);
            }
        }
        // 普通玩家
        else
        {
            // 请求队伍切换
            GameMsg_C2S_JoinRoomTeam message = new GameMsg_C2S_JoinRoomTeam();

            message.m_TeamType = (byte)teamType;

            NetworkMgr.SendMsg(message);
        }
    }

    /// <summary>
    /// 显示新手引导箭头
    /// </summary>
    void ShowNewGuideArrow()
    {
        // Parameterless form used as the Messenger callback; it aims the arrow with the currently
        // chosen song mode.
        ShowNewGuideArrow(RoomData.ChoosedSongMode);
    }

    /// <summary>
    /// 显示新手引导箭头
    /// </summary>
    void ShowNewGuideArrow(SongMode mode)
    {
        // Arrows are shown only while the guide quest state is below 4. A step not covered below
        // attaches nothing.
        if (NewGuideData.m_GuideQuestState < 4)
        {
            Transform dock = null;
            // The dance and tradition steps only apply to the host; the mall and cloth-effect
            // steps below apply to everyone.
            if (RoomData.IsHost)
            {
                if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDance)
                {   // 历史歌曲选择
                    bool bChooseGuideSong = false;
                    // The guide song counts as chosen when the selected song id equals the quest
                    // parameter cast to long.
                    if (RoomData.ChoosedSongID == (long)NewGuideData.m_GuideQuestParam)
                    {
                        bChooseGuideSong = true;
                    }
                    if (bChooseGuideSong)
                    {   // 历史歌曲已选定
                        if (NewGuideData.m_GuideBlocking)
                        {
                            // In blocking mode the arrow is attached at once with screen-space
                            // bounds from the TL/BR anchors; otherwise the start case attaches
                            // directly and the music case defers through dock.
                            Vector3 tl = m_MainCamera.WorldToScreenPoint(m_NewGuideStartTL.position);
                            Vector3 br = m_MainCamera.WorldToScreenPoint(m_NewGuideStartBR.position);
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideStartDock, GuideArrowDir.T2B, tl, br);
                        }
                        else
                        {
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideStartDock, GuideArrowDir.T2B);
                        }
                    }
                    else
                    {
                        if (NewGuideData.m_GuideBlocking)
                        {
                            Vector3 tl = m_MainCamera.WorldToScreenPoint(m_NewGuideMusicTL.position);
                            Vector3 br = m_MainCamera.WorldToScreenPoint(m_NewGuideMusicBR.position);
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideMusicDock, GuideArrowDir.T2B, tl, br);
                        }
                        else
                        {
                            dock = m_NewGuideMusicDock;
                        }
                    }
                }
                else if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideTradition)
                {   // 传统歌曲选择
                    bool bChooseGuideSong = false;
                    // Here the mode must also be Tradition, so a call with SongMode.None always
                    // leaves the arrow on the music dock.
                    if (RoomData.ChoosedSongID == (long)NewGuideData.m_GuideQuestParam && mode == SongMode.Tradition)
                    {
                        bChooseGuideSong = true;
                    }
                    // Chosen guide song sends the arrow to the start dock, otherwise to the music
                    // dock; it is attached at the end of the method.
                    dock = bChooseGuideSong ? m_NewGuideStartDock : m_NewGuideMusicDock;
                }
            }
            // The mall step is checked independently of the host branch, so it can run after it.
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
            {   // 前往商城
                if (!NewGuideData.m_HasShowDialog)
                {
                    PlayerBase mainPlayer = CommonLogicData.MainPlayer;
                    if (mainPlayer != null)
                    {
                        // The quest dialog is shown only at level 14 or below and when not
                        // entering the world for the first time, e.g. level 10 shows it and level
                        // 15 does not.
                        bool bNewGuideSuit = mainPlayer.RoleAttr.Level <= 14
                            && !MainLogic.FirstEnterWorld;
                        if (bNewGuideSuit)
                        {
                            LoveDance.Client.Logic.NewGuide.NewGuideData.ShowQuestStartDialog();
                        }
                       
                    }
                    else
                    {
                        Debug.LogError("RoomUI_Control ShowNewGuideArrow, NewPlayer can not be null.");
                    }
                    // While the dialog flag is unset the method returns here, so no mall arrow and
                    // no deferred dock arrow is attached.
                    return;
                }

                if (NewGuideData.m_GuideBlocking)
                {
                    Vector3 tl = m_MainCamera.WorldToScreenPoint(m_NewGuideMallTL.position);
                    Vector3 br = m_MainCamera.WorldToScreenPoint(m_NewGuideMallBR.position);
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideMallDock, GuideArrowDir.L2R, tl, br);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideMallDock, GuideArrowDir.L2R);
                }
            }
            else if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideOpenClothEffect)
            {   // 打开裙子特效
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideClose, GuideArrowDir.L2R);
            }
            // Attaches the arrow deferred by the dance or tradition step, always pointing top to
            // bottom without bounds.
            if (dock != null)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(dock, GuideArrowDir.T2B);
            }
        }
    }

    void HideNewGuideArrow()
    {
        // Detaches only while the quest state is below 4 and the step is one that
        // ShowNewGuideArrow attaches an arrow for; other steps leave any arrow in place.
        if (NewGuideData.m_GuideQuestState < 4)
        {   // 任务状态未终结
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDance
                || NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideTradition
                || NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
            else if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideOpenClothEffect)
            {   // 打开裙子特效
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
        }
    }
}
#endregion
