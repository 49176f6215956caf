/*
 * Drives the live room window: it draws room state kept in RoomData, turns clicks into requests
 * sent through NetworkMgr, and reacts to the server replies that Start registers with NetObserver.
 * Most success handlers read RoomData again rather than the message, then redraw through
 * _ResetWnd, UpdatePlayerState and InitGuestList. Failure handlers show the tip text named by the
 * reply's error key. OnShowWnd attaches the photo and media docks and draws the room, and
 * OnHideWnd detaches them. The static roomcontrol points at the live instance between OnAwake and
 * OnDestroyEx. The option list, vote panel and search panel start hidden and open on clicks on
 * players, guest rows or buttons.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network.VIP;

public class LiveRoomUI_Ctrl : UIWnd
{
    /// <summary>
    /// Serialized scene references; m_StatusBtnCtrl receives every button and stage-info update
    /// this window makes.
    /// </summary>
    [SerializeField]
    private LiveRoomStatusBtn_Ctrl m_StatusBtnCtrl;
    [SerializeField]
    private LiveRoomUI_SetPlayer m_SetPlayerInfo;
    [SerializeField]
    private LiveRoomUI_OptionList m_OptionList;
    [SerializeField]
    private LiveRoomVoteUI_Ctrl m_VoteCtrl;
    [SerializeField]
    private LiveRoomUI_GuestList m_GuestList;
    [SerializeField]
    private LiveRoomUI_SearchCtrl m_SearchCtrl;
    [SerializeField]
    private UILabel mLabelTitle;
    /// <summary>
    /// Cameras switched together during photo capture; every entry is expected to carry a UICamera
    /// component as well.
    /// </summary>
    [SerializeField]
    private Camera[] mUICameras;
    [SerializeField]
    private Transform m_CaptureDock;
    [SerializeField]
    private Transform m_MediaPlayerDock;
    /// <summary>
    /// Head anchors indexed by dancer slot; OnPlayerClick and InitPlayerPos address them by
    /// position number.
    /// </summary>
    [SerializeField]
    private RoomUI_PlayerPosition[] m_PlayerPos = null;
    [SerializeField]
    private Camera m_MainCamera = null;
    [SerializeField]
    private ChatUI_HSCtrl m_chatUI_HSCtrl;
    [SerializeField]
    private PlayMakerFSM m_FSM;
    [SerializeField]
    private UILabel m_LabelAudienceCount;
    [SerializeField]
    private AudioClip m_audioVIPEnterRoom;
    /// <summary>
    /// Created in Start rather than serialized, and used only for the VIP entry sound.
    /// </summary>
    private AudioSource m_audioSourceRoom;
    /// <summary>
    /// Own room role recorded by ShowRoom, so OnUpdateLiveRoomDancerSuc can tell when the server
    /// moved this player to another role.
    /// </summary>
    private RoleRoomType m_SelfRoomType;
    /// <summary>
    /// Static handle to the current window, set in OnAwake and cleared in OnDestroyEx, so it is
    /// null whenever no window exists.
    /// </summary>
    public static LiveRoomUI_Ctrl roomcontrol = null;
    /// <summary>
    /// Each AddNetMsgProcessor binds one server message type to a handler. Quit, kick and audience
    /// updates share OnUpdateInfo because all three need the same full redraw.
    /// </summary>
    private void Start()
    {
        m_FSM.enabled = true;
        //初始化音效组件
        m_audioSourceRoom = gameObject.AddComponent<AudioSource>();
        // HideAndDontSave keeps the added AudioSource out of the hierarchy view and out of saved
        // scenes.
        m_audioSourceRoom.hideFlags = HideFlags.HideAndDontSave;
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_LiveRoomEnterPlayer, OnPlayerEnterLiveRoom);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_QuitLiveRoomSuc, OnUpdateInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_KickPlayerSuc, OnUpdateInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc, OnChangePlayerStateSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ChangeMusicInfoSuc, OnChangeStageInfoSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ChangeMusicInfoFail, OnChangeStageInfoFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_QuitLiveRoomFail, OnQuitLiveRoomFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_KickPlayerFail, OnKickPlayerFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_StartRoomFail, OnStartRoomFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_CloseLiveRoomSuc, OnCloseLiveRoomSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_CloseLiveRoomFail, OnCloseLiveRoomFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SetDefaultClothStateRes, OnSetDefaultClothState);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_UpdateLiveRoomDancerSuc, OnUpdateLiveRoomDancerSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_UpdateLiveRoomDancerFail, OnUpdateLiveRoomDancerFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SetDancerToAudienceFail, OnSetDancerToAudienceFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_UpdateAudienceSuc, OnUpdateInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_OpenVoteFail, OnUpdateVoteStateFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_VoteDancer_Success, OnVoteSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_VoteFail, OnVoteFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_OtherPlayerInfo, OnGetOtherPlayerInfo);
    }
    public override void OnAwake()
    {
        roomcontrol = this;
        base.OnAwake();
    }
    public override void OnDestroyEx()
    {
        roomcontrol = null;
        base.OnDestroyEx();
    }
    /// <summary>
    /// Attaches the shared photo-capture and media controls to this window's docks and wires the
    /// photo callbacks. It then hides every popup, so each showing starts from a closed state
    /// before the room is drawn from RoomData.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        PhotoCaptureControl.AttachPhotoCapture(m_CaptureDock, false,
            new PhotoCaptureControl.StartPhotoCallback(OnStartPhotoCallback),
            new PhotoCaptureControl.FinishPhotoCallback(OnEndPhotoCallback),
            ShareUIFlag.None);
        MediaPlayerControl.AttachMedia(m_MediaPlayerDock);
        m_SetPlayerInfo.gameObject.SetActive(false);
        m_OptionList.gameObject.SetActive(false);
        m_VoteCtrl.gameObject.SetActive(false);
        m_SearchCtrl.gameObject.SetActive(false);
        ShowRoom();
        ShowScreenChatWindow();
        base.OnShowWnd(wndData);
    }
    /// <summary>
    /// Undoes the two attach calls made in OnShowWnd.
    /// </summary>
    public override void OnHideWnd()
    {
        PhotoCaptureControl.DettachPhotoCapture();
        MediaPlayerControl.DettachMedia();

        base.OnHideWnd();
    }
    /// <summary>
    /// Draws the whole window from RoomData. With no RoomData.Me the buttons fall back to the
    /// audience layout, and operators also get the main-operator, vote and status flags. Unlike
    /// _ResetWnd, it also switches the 3D scene to the chosen stage and records the baseline
    /// m_SelfRoomType.
    /// </summary>
    private void ShowRoom()
    {
        mLabelTitle.text = RoomData.RoomName;
        m_LabelAudienceCount.text = RoomData.AudienceCount().ToString();
        m_StatusBtnCtrl.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel);
        m_StatusBtnCtrl.SetDefaultClothState(RoomData.UseDefaultCloth);
        if (RoomData.Me != null)
        {
            m_StatusBtnCtrl.SetBtnStatus(RoomData.Me.RoleType, RoomData.RoomStatus);
            if (RoomData.Me.RoleType == RoleRoomType.Operator)
            {
                m_StatusBtnCtrl.UpdateOperatorState(RoomData.IsMainOperator(RoomData.Me.RoleID),
                    RoomData.HasMainOperator(), RoomData.OpenVote, RoomData.RoomStatus);
            }
        }
        else
        {
            m_StatusBtnCtrl.SetBtnStatus(RoleRoomType.Audience, RoomData.RoomStatus);
        }
        UpdateDancerState();
        // If CSceneBehaviour.Current carries no RoomScene, the scene change is skipped.
        RoomScene curScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (curScene != null)
        {
            curScene.ChangeScene(RoomData.ChoosedScene);
        }
        m_SelfRoomType = RoomData.SelfRoomType;
    }
    /// <summary>
    /// While a photo is taken, the scrolling chat and the UI cameras are hidden; OnEndPhotoCallback
    /// restores both.
    /// </summary>
    private void OnStartPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);
        SetUICamera(false);
    }
    private void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);
        SetUICamera(true);
    }
    /// <summary>
    /// Toggles both the Camera and its NGUI UICamera, so the UI stops drawing and stops taking
    /// input together. A null entry is logged and the loop carries on with the rest.
    /// </summary>
    private void SetUICamera(bool isVisible)
    {
        int j = mUICameras.Length;

        for (int i = 0; i < j; ++i)
        {
            var it = mUICameras[i];
            if (it != null)
            {
                it.enabled = isVisible;
                it.gameObject.GetComponent<UICamera>().enabled = isVisible;
            }
            else
            {
                Debug.LogError("LiveRoomUI_Ctrl SetUICamera failed.Camera can not be null.");
            }
        }
    }
    /// <summary>
    /// Same redraw as ShowRoom, but without the scene change and without touching m_SelfRoomType.
    /// Handlers can therefore call it after any room update and still detect a role change
    /// afterwards.
    /// </summary>
    private void _ResetWnd()
    {
        mLabelTitle.text = RoomData.RoomName;
        m_LabelAudienceCount.text = RoomData.AudienceCount().ToString();
        m_StatusBtnCtrl.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel);
        m_StatusBtnCtrl.SetDefaultClothState(RoomData.UseDefaultCloth);
        if (RoomData.Me != null)
        {
            m_StatusBtnCtrl.SetBtnStatus(RoomData.Me.RoleType, RoomData.RoomStatus);
            if (RoomData.Me.RoleType == RoleRoomType.Operator)
            {
                m_StatusBtnCtrl.UpdateOperatorState(RoomData.IsMainOperator(RoomData.Me.RoleID),
                    RoomData.HasMainOperator(), RoomData.OpenVote, RoomData.RoomStatus);
            }
        }
        else
        {
            m_StatusBtnCtrl.SetBtnStatus(RoleRoomType.Audience, RoomData.RoomStatus);
        }
        UpdateDancerState();
    }
    private void OnClickItemBagBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_ItemBag, UIID, UIID);
    }
    private void OnClickMallBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_Mall, UIID, UIID);
    }
    
    private void OnClickSetBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_MusicChoose);
    }
    private void OnClickBackBtn()
    {
        // Quit is requested only after the yes button. Success arrives as QuitLiveRoomSuc, handled
        // by OnUpdateInfo, and failure through OnQuitLiveRoomFail.
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Room_LeaveRoom"), OnBackYesCallback);
    }

    private void OnBackYesCallback()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_QuitLiveRoom() { m_nQuitTo = 2 });
    }

    /// <summary>
    /// Same confirm-then-send pattern; the server answers with CloseLiveRoomSuc or
    /// CloseLiveRoomFail.
    /// </summary>
    private void OnClickCloseRoom()
    {
        TipsBoxMgr.ShowYesNoTipsBox(
            SystemTips.GetTipsContent("LiveRoom_CloseRoom"),
            OnCloseRoomCallBack);
    }

    private void OnCloseRoomCallBack()
    {
        GameMsg_C2S_CloseLiveRoom msg = new GameMsg_C2S_CloseLiveRoom();
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// Toggles readiness: Ready asks to go back to Prepare, and any other state asks for Ready.
    /// RoomData.Me is read without a null check, so this button relies on the player being present
    /// in the room.
    /// </summary>
    private void OnClickReadyBtn()
    {
        RoleRoomState state = RoomData.Me.RoleState;
        if (state == RoleRoomState.Ready)
        {
            RequestChangeState(false);
        }
        else
        {
            RequestChangeState(true);
        }
    }

    private void OnClickBlocking()
    {
        // Forwards the click to the PlayMaker FSM as its "OnClick" event before hiding the option
        // list.
        m_FSM.Fsm.Event("OnClick");
        m_OptionList.OnHideObject();
    }

    /// <summary>
    /// The state is only requested here; the scene and buttons update when ChangeRoleRoomStateSuc
    /// arrives and OnChangePlayerStateSuc runs.
    /// </summary>
    private void RequestChangeState(bool ready)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_ChangeRoleRoomState()
        {
            m_RoomType = (byte)RoomData.RoomType,
            m_nRoleRoomState = ready?(byte)RoleRoomState.Ready : (byte)RoleRoomState.Prepare
        });
    }

    private void OnClickSetPlayerBtn()
    {
        m_SetPlayerInfo.gameObject.SetActive(true);
    }

    private void OnClickGuestBtn()
    {
        InitGuestList();
       
    }

    private void InitGuestList()
    {
        m_GuestList.InitGuestList();
    }

    private void OnClickStartBtn()
    {
        // A refusal comes back as StartRoomFail and is shown by OnStartRoomFail.
        NetworkMgr.SendMsg(new GameMsg_C2S_StartRoom()
        {
            m_nRoomType = (byte)RoomData.RoomType
        });
    }

    private void OnClickViewScoreBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_LiveRoomScore);
    }

    /// <summary>
    /// Opens the action menu beside a guest row. The main player's own row is ignored, so no action
    /// can target oneself.
    /// </summary>
    public void OnClickGuestItem(LiveRoomUI_GuestItem item)
    {
        if (item != null)
        {
            if(!CommonLogicData.IsMainPlayer(item.m_GuestInfo.RoleID))
            m_OptionList.ShowOptionList(item.transform, item.m_GuestInfo, RoomData.Me, RoomData.SelfRoomType);
        }
    }

    private void OnClickSearch()
    {
        m_SearchCtrl.gameObject.SetActive(true);
    }

    #region Vote
    private void OnClickOpenVoteBtn()
    {
        SendVoteMsg(true);
    }

    private void OnClickCloseVoteBtn()
    {
        SendVoteMsg(false);
    }
    /// <summary>
    /// Open and close share one message, differing only in the m_OpenVote flag; a refusal is shown
    /// by OnUpdateVoteStateFail.
    /// </summary>
    private void SendVoteMsg(bool openVote)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_OpenVote() {
            m_OpenVote = openVote
        });
    }

    #endregion
    /// <summary>
    /// Plays only for VIP players whose level privilege has the enter-room sound flag; a level with
    /// no privilege info plays nothing. PlayOneShot lets several entries overlap without cutting
    /// each other off.
    /// </summary>
    public void PlayVIPSound(bool bIsVIP, ushort nVIPLevel)
    {
        if (bIsVIP)
        {
            CVIPPrivilegeInfo pPrivilegeInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nVIPLevel);

            if (pPrivilegeInfo != null && pPrivilegeInfo.m_bEnterRoomSoundEffe)
            {
                m_audioSourceRoom.PlayOneShot(m_audioVIPEnterRoom);
            }
        }
    }

    #region MSG
    /// <summary>
    /// The sound comes from the message data. The visual effect needs the player to be in RoomData
    /// already and is skipped otherwise. The window and the dancer slots are then redrawn.
    /// </summary>
    private void OnPlayerEnterLiveRoom(GameMsgBase msg)
    {
        GameMsg_S2C_LiveRoomEnterPlayer playerEnter = msg as GameMsg_S2C_LiveRoomEnterPlayer;

        PlayVIPSound(playerEnter.m_PlayerInfo.m_bIsVIP, playerEnter.m_PlayerInfo.m_nVIPLevel);

        PlayerBase player = RoomData.GetRoomPlayerByID(playerEnter.m_PlayerInfo.m_nRoleID);
        if (player != null)
        {
            player.LoadVIPEnterRoomEffect();
        }

        _ResetWnd();
        UpdatePlayerState();
    }

    /// <summary>
    /// Reads the new song and scene back from RoomData, not from the message.
    /// </summary>
    private void OnChangeStageInfoSuc(GameMsgBase msg)
    {
        m_StatusBtnCtrl.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel);
        RoomScene curScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (curScene != null)
        {
            curScene.ChangeScene(RoomData.ChoosedScene);
        }
    }

    /// <summary>
    /// The failure handlers all follow this pattern: the reply's m_strError is a tip key that
    /// SystemTips resolves into the text shown in an OK box.
    /// </summary>
    private void OnChangeStageInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeMusicInfoFail msgData = msg as GameMsg_S2C_ChangeMusicInfoFail;
        TipsBoxMgr.ShowOKTipsBox(
            SystemTips.GetTipsContent(msgData.m_strError));
    }

    private void OnQuitLiveRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_QuitLiveRoomFail failMsg = msg as GameMsg_S2C_QuitLiveRoomFail;
        TipsBoxMgr.ShowOKTipsBox(
            SystemTips.GetTipsContent(failMsg.m_strError));
    }

    private void OnKickPlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_KickPlayerFail failMsg = msg as GameMsg_S2C_KickPlayerFail;
        TipsBoxMgr.ShowOKTipsBox(
            SystemTips.GetTipsContent(failMsg.m_strError));
    }

    private void OnStartRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_StartRoomFail failMsg = msg as GameMsg_S2C_StartRoomFail;
        TipsBoxMgr.ShowOKTipsBox(
            SystemTips.GetTipsContent(failMsg.m_strError));
    }

    private void OnCloseLiveRoomSuc(GameMsgBase msg)
    {
        GameMsg_S2C_CloseLiveRoomSuc closeSuc = msg as GameMsg_S2C_CloseLiveRoomSuc;
        // The countdown fills the second tip argument, and the first argument is left empty.
        string text = SystemTips.GetTipsContent("LiveRoom_CloseTips", new string[] { string.Empty, GetCdTime(closeSuc.m_nCountDownTime) });
        TipsBoxMgr.ShowOKTipsBox(text);
        _ResetWnd();
    }
    /// <summary>
    /// Formats seconds as HH:MM:SS with whole days dropped. For example, 3725 gives 01:02:05 (3725
    /// % 3600 = 125, 125 / 60 = 2, 3725 % 60 = 5), and 90000 gives 01:00:00. Zero or negative input
    /// returns an empty string.
    /// </summary>
    private string GetCdTime(float times)
    {
        string pSrt = string.Empty;

        if (times > 0)
        {
            int hour = (int)(times % 86400) / (60 * 60);
            int minute = (int)(times % 3600) / 60;
            int second = (int)times % 60;

            pSrt = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
        }
        return pSrt;
    }

    private void OnCloseLiveRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_CloseLiveRoomFail failMsg = msg as GameMsg_S2C_CloseLiveRoomFail;
        TipsBoxMgr.ShowOKTipsBox(
            SystemTips.GetTipsContent(failMsg.m_strError));
    }

    /// <summary>
    /// A non-empty error key is shown first, but the checkbox is always set to the value the server
    /// returned.
    /// </summary>
    private void OnSetDefaultClothState(GameMsgBase msg)
    {
        GameMsg_S2C_SetDefaultClothStateRes res = msg as GameMsg_S2C_SetDefaultClothStateRes;
        if (res.m_strError != string.Empty)
        {
            TipsBoxMgr.ShowOKTipsBox(
                SystemTips.GetTipsContent(res.m_strError));
        }
        m_StatusBtnCtrl.SetDefaultClothState(res.m_bUseDefaultCloth);
    }

    /// <summary>
    /// After the full redraw, compares the role now in RoomData with the cached one. On a change it
    /// updates the cache and shows the tip whose key ends in the role name, such as
    /// "LiveRoom_ChangeTypeDancer".
    /// </summary>
    private void OnUpdateLiveRoomDancerSuc(GameMsgBase msg)
    {
        _ResetWnd();
        UpdatePlayerState();
        InitGuestList();
        if (RoomData.SelfRoomType != m_SelfRoomType)
        {
            m_SelfRoomType = RoomData.SelfRoomType;
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LiveRoom_ChangeType" + m_SelfRoomType.ToString()));
        }
    }

    private void OnUpdateLiveRoomDancerFail(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateLiveRoomDancerFail failMsg = msg as GameMsg_S2C_UpdateLiveRoomDancerFail;
        TipsBoxMgr.ShowOKTipsBox(
            SystemTips.GetTipsContent(failMsg.m_strError));
    }
    private void OnSetDancerToAudienceFail(GameMsgBase msg)
    {
        GameMsg_S2C_SetDancerToAudienceFail failMsg = msg as GameMsg_S2C_SetDancerToAudienceFail;
        TipsBoxMgr.ShowOKTipsBox(
            SystemTips.GetTipsContent(failMsg.m_strError));
    }

    private void OnUpdateVoteStateFail(GameMsgBase msg)
    {
        GameMsg_S2C_OpenVoteFail failMsg = msg as GameMsg_S2C_OpenVoteFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(failMsg.m_strError));
    }

    /// <summary>
    /// Shared by quit, kick and audience updates; it redraws the buttons, the dancer slots in the
    /// scene and the guest list.
    /// </summary>
    private void OnUpdateInfo(GameMsgBase msg)
    {
        _ResetWnd();
        UpdatePlayerState();
        InitGuestList();
    }
    /// <summary>
    /// Only states changed, so just the dancer slots and the dancer's own ready button are
    /// refreshed.
    /// </summary>
    private void OnChangePlayerStateSuc(GameMsgBase msg)
    {
        UpdatePlayerState();
        UpdateDancerState();
    }
    private void OnVoteSuc(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LiveRoom_VoteSuc"));
    }
    private void OnVoteFail(GameMsgBase msg)
    {
        GameMsg_S2C_VoteFail failMsg = msg as GameMsg_S2C_VoteFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(failMsg.m_strError));
    }
   
    private void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        GlobalFunc.GetOtherPlayerInfo(msg);
    }
    #endregion
    #region CTRL
    /// <summary>
    /// Sends the chosen dancer role IDs. The result returns as UpdateLiveRoomDancerSuc or
    /// UpdateLiveRoomDancerFail.
    /// </summary>
    public void UpdatePlayer(uint[] roleId)
    {
        GameMsg_C2S_UpdateLiveRoomDancer msg = new GameMsg_C2S_UpdateLiveRoomDancer()
        {
            mDancerRoldId = roleId
        };
        NetworkMgr.SendMsg(msg);
    }
    /// <summary>
    /// Shows the vote panel for the given player, and only if the panel is assigned.
    /// </summary>
    public void OnVotePlayer(RoomPlayer player)
    {
        if (m_VoteCtrl != null)
        {
            m_VoteCtrl.gameObject.SetActive(true);
            m_VoteCtrl.ShowVote(player);
        }
    }

    /// <summary>
    /// Dancers are demoted to audience rather than kicked. Audience members are kicked by role
    /// type, position and ID. Any other role type sends nothing.
    /// </summary>
    public void OnKickoutPlayer(RoomPlayer player)
    {
        if (player.RoleType == RoleRoomType.Dancer)
        {
            GameMsg_C2S_SetDancerToAudience msg = new GameMsg_C2S_SetDancerToAudience();
            msg.mDancerRoldId = player.RoleID;
            NetworkMgr.SendMsg(msg);
        }
        else if (player.RoleType == RoleRoomType.Audience)
        {
            GameMsg_C2S_KickPlayer msg = new GameMsg_C2S_KickPlayer()
            {
                m_nRoleRoomType = (byte)player.RoleType,
                m_nRoleRoomPos = (byte)player.RolePos,
                m_nRoleID = player.RoleID
            };
            NetworkMgr.SendMsg(msg);
        }
    }

    /// <summary>
    /// Moves each head anchor to the world point under a screen position, keeping the anchor's own
    /// depth. Only the shorter array's length is used; for example, 6 screen positions and 4
    /// anchors move 4 anchors.
    /// </summary>
    public void InitPlayerPos(Vector3[] screenPos)
    {
        int mIndex = screenPos.Length > m_PlayerPos.Length ? m_PlayerPos.Length : screenPos.Length;
        for (int i = 0; i < mIndex; i ++)
        {
            Vector3 wPos = m_MainCamera.ScreenToWorldPoint(screenPos[i]);
            wPos.z = m_PlayerPos[i].transform.position.z;
            m_PlayerPos[i].transform.position = wPos;
        }

    }
    #endregion
    /// <summary>
    /// Sends the checkbox state; the reply is handled by OnSetDefaultClothState, which sets the
    /// checkbox from the server's value.
    /// </summary>
    public void RequestSetDefaultCloth(bool isCheck)
    {
        GameMsg_C2S_SetDefaultClothState msg = new GameMsg_C2S_SetDefaultClothState()
        {
            m_bUseDefaultCloth = isCheck
        };
        NetworkMgr.SendMsg(msg);
    }
    #region Update state

    /// <summary>
    /// Only a dancer's ready button reflects role state; other roles are covered by SetBtnStatus.
    /// </summary>
    private void UpdateDancerState()
    {
        if (m_StatusBtnCtrl != null && RoomData.Me != null && RoomData.Me.RoleType == RoleRoomType.Dancer)
        {
            m_StatusBtnCtrl.UpdatePlayerState(RoomData.Me.RoleState);
        }
    }

    #endregion



    #region Manager chatUI
    //管理
    private void ShowScreenChatWindow()
    {
        // Refreshes the small and horn chat records when the window opens; it does nothing if no
        // chat controller is assigned.
        if (m_chatUI_HSCtrl != null)
        {
            m_chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
            m_chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
        }
    }
    #endregion

    #region Click Player Head
    /// <summary>
    /// Clicking another player's head opens the option list at that slot's anchor, shifted by
    /// HeadOffset in local space. Clicking one's own head or an empty slot closes the list if it is
    /// open.
    /// </summary>
    private void OnPlayerClick(GameObject obj)
    {
        RoomUI_PlayerPosition playerPos = obj.GetComponent<RoomUI_PlayerPosition>();

        if (playerPos != null)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(playerPos.PlayerType, playerPos.PlayerPos);
            if (player != null && player != RoomData.Me)
            {
                int pos = playerPos.PlayerPos;
                // m_PlayerPos is indexed by PlayerPos, so every slot number must fall within the
                // anchor array.
                m_OptionList.transform.position = m_PlayerPos[pos].transform.position;
                m_OptionList.transform.localPosition += playerPos.HeadOffset;
                m_OptionList.ShowOptionList(player, RoomData.Me, RoomData.SelfRoomType);
            }
            else if (m_OptionList.gameObject.activeSelf)
            {
                DisablePlayerSubMenu();
            }
        }
    }

    private void OnClickBlock()
    {
        DisablePlayerSubMenu();
    }

    private void DisablePlayerSubMenu()
    {
        m_OptionList.gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Walks dancer slots 0 to 3. An empty slot is passed None, not host and not occupied, so the
    /// scene can clear it.
    /// </summary>
    private void UpdatePlayerState()
    {
        RoomScene curScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (curScene != null)
        {
            for (int i = 0; i < 4; i++)
            {
                RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                if (player != null)
                {
                    curScene.ChangePlayerState(i, player.RoleState, player.IsHost, true);
                }
                else
                {
                    curScene.ChangePlayerState(i, RoleRoomState.None, false, false);
                }
            }
        }
    }

    private void OnClickHot()
    {
        UIMgr.ShowUISync(UIFlag.UI_LiveRoomDancerHot, HotType.Room);
    }
}
