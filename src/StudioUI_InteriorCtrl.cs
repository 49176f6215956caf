/*
 * Drives the in-studio window of a photo studio, where the player is either the host or a guest.
 * Server replies and notifications arrive through network message handlers registered once in
 * Start; each one updates the shared StudioData state, refreshes the player list, or shows a tip
 * built from a localized key. Button clicks go the other way: they either change StudioData
 * locally or send a client-to-server request whose answer comes back to a matching success or
 * failure handler. OnShowWnd attaches photo capture and media, builds the UI and adds listeners,
 * and OnHideWnd detaches and removes them in reverse. Update redraws the countdown label every
 * frame until the remaining time reaches zero.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Studio;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.Share;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Share;
using LoveDance.Client.Network.Studio;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Window controller for the studio interior; besides its own button handlers it exposes
/// RequestKickOutPlayer and OnSelectGroup for child controls to call.
/// </summary>
public class StudioUI_InteriorCtrl : UIWnd
{
    [SerializeField]
    private UILabel m_StudioNameLabel;
    [SerializeField]
    private UILabel m_StudioIdLabel;
    /// <summary>
    /// Collapsible panel toggled by OnOtherGroupClickEvent. Its local scale is either 0.001
    /// (collapsed) or one (expanded).
    /// </summary>
    [SerializeField]
    private GameObject m_OtherGroupObj;
    /// <summary>
    /// Sliding panel for group actions. Its local y is 0 when shown and -200 when hidden;
    /// MultiPanelMoveToggle and ToggleHostBtnState depend on these exact values.
    /// </summary>
    [SerializeField]
    private GameObject m_MultipleGroupObj;
    [SerializeField]
    private UILabel m_ShowNameLabel;
    [SerializeField]
    private UIImageButton m_CloseImageBtn;
    [SerializeField]
    private UIImageButton m_RenewalsImageBtn;
    [SerializeField]
    private UILabel m_RenewalsLabel;
    [SerializeField]
    private UIImageButton m_MultipleImageBtn;
    [SerializeField]
    private UIImageButton m_SingleImageBtn;
    [SerializeField]
    private UIImageButton m_ChangeCurtainImageBtn;
    [SerializeField]
    private UIImageButton m_ItemBagImageBtn;
    [SerializeField]
    private UIImageButton m_MallImageBtn;
    [SerializeField]
    private UISprite m_BottomBackGround;

    [SerializeField]
    private RoomUI_Invite m_InviteCtrl;
    [SerializeField]
    private UIImageButton m_InviteImageBtn;
    [SerializeField]
    private UIImageButton m_BeginImageBtn;
    [SerializeField]
    private UILabel m_BeginLabel;
    [SerializeField]
    private StudioUI_PlayerList m_PlayerList;

    /// <summary>
    /// Cameras switched off together while a photo is taken or preview is on. Each one must also
    /// carry a UICamera component.
    /// </summary>
    [SerializeField]
    private Camera[] m_UICameras;

    [SerializeField]
    private Transform m_CaptureDock;
    [SerializeField]
    private Transform m_MediaPlayerDock;

    [SerializeField]
    private StudioUI_ActionList m_StudioUIActionList;

    [SerializeField]
    private UILabel m_Time;
    

    /// <summary>
    /// Set once the countdown reaches zero and Update stops refreshing the label; OnShowWnd clears
    /// it so a reopened window counts again.
    /// </summary>
    private bool m_TimeUp = false;

    /// <summary>
    /// Current name-visibility choice, first read from StudioData.m_ShowTitle and then flipped by
    /// OnShowNameClickEvent. The label shows the opposite action.
    /// </summary>
    private bool mbShowName = true;

    /// <summary>
    /// Group action id chosen in OnSelectGroup, kept here because the confirmation callback
    /// OnSelectGroupYesCallback takes no arguments.
    /// </summary>
    private byte m_TempGroupActionID = 1;

    [SerializeField]
    private GameObject m_PreviewUI;

    [SerializeField]
    private UILabel m_LabelCurLine;

    [SerializeField]
    private ChatUI_HSCtrl m_chatUI_HSCtrl;

    [SerializeField]
    private Transform m_NewGuidePoseDock;
    [SerializeField]
    private Transform m_NewGuidePhotoDock;

    [SerializeField]
    private Transform m_NewGuideCloseDock;

    /// <summary>
    /// Makes ShowTips post its three system hints at most once for the life of this component, even
    /// if the window is shown again.
    /// </summary>
    bool m_bHasShowTip = false;

    /// <summary>
    /// Number of studio players captured when a photo starts, later reported in the share message.
    /// </summary>
    private int m_PlayCount;

    /// <summary>
    /// True while the preview toggle has hidden the UI cameras; OnEndPhotoCallback reads it so that
    /// taking a photo does not undo the preview.
    /// </summary>
    private bool isPreview;

    /// <summary>
    /// Registers every server message handler for the studio. These are added once per component,
    /// unlike the messenger listeners, which are paired between OnShowWnd and OnHideWnd.
    /// </summary>
    private void Start()
    {
        // 此处添加消息的处理函数
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitStudioFail, OnQuitStudioFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CloseStudioFail, OnCloseStudioFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteStudioPlayerSuc, OnInviteStudioPlayerSuc);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteStudioPlayerFail, OnInviteStudioPlayerFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStudioPlayer, OnEnterPlayer);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitStudioPlayer, OnQuitPlayer);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyStudioPlayerState, OnNotifyPlayerState);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyChangeStudioState, OnNotifyChangeStudioState);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyStudioSoonClose, OnNotifyStudioSoonClose);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioKickOutPlayerSuc, OnKickOutPlayerSuc);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioKickOutPlayerFail, OnKickOutPlayerFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeCurtainSuc, OnChangeCurtainSuc);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeCurtainFail, OnChangeCurtainFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyChangeCurtain, OnNotifyChangeCurtain);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMovementSuc, OnChangeMovementSuc);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMovementFail, OnChangeMovementFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyChangeMovement, OnNotifyChangeMovement);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioChangePlayerStateSuc, OnChangePlayerStateSuc);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioChangePlayerStateFail, OnChangePlayerStateFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioChangeStateSuc, OnChangeStateSuc);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioChangeStateFail, OnChangeStateFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioRenewSuc, OnRenewSuc);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioRenewFail, OnRenewFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OtherPlayerInfo, OnGetOtherPlayerInfo);

    }

    /// <summary>
    /// Starts the other-group panel at scale 0.001, which is the collapsed state
    /// OnOtherGroupClickEvent toggles away from.
    /// </summary>
    public override void OnAwake()
    {
        m_OtherGroupObj.transform.localScale = Vector3.one * 0.001f;

        base.OnAwake();
    }

    /// <summary>
    /// Order matters here. Photo capture and media are attached before InitSutdioUI fills labels
    /// and button states. The action list is built only for a host in a non-single studio.
    /// StudioData.SwitchState runs after the base show, and the share listener is added last.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        //new guide
        Messenger.AddListener("NewGuide_ShowGuideArrow_StudioClose", ShowNewGuideArrow_Close);
        //photo + animation
        PhotoCaptureControl.AttachPhotoCapture(m_CaptureDock, false
             , OnStartPhotoCallback
             , OnEndPhotoCallback
             , OnButtonCallback
             , StudioData.m_StudioType
             , ShareUIFlag.Studio);

        MediaPlayerControl.AttachMedia(m_MediaPlayerDock);

        InitSutdioUI();

        m_InviteCtrl.gameObject.SetActive(false);

        m_TimeUp = false;

        base.OnShowWnd(wndData);

        if (StudioData.m_StudioType != StudioType.Single)
        {
            if (StudioData.m_Me.m_bHost == true)
            {
                m_StudioUIActionList.InitActionList(StudioData.m_StudioType);
            }
        }

        // Star studios have no invite button and no player list, so both are hidden after
        // InitSutdioUI may have shown the list.
        if (StudioData.m_StudioType == StudioType.Star)
        {
            m_InviteImageBtn.gameObject.SetActive(false);
            m_PlayerList.gameObject.SetActive(false);
        }

        StudioData.SwitchState();

        // The studio tips are only relevant to group studios, and ShowTips itself limits them to
        // the first show.
        if (StudioData.BeginGroup == true)
        {
            ShowTips();
        }
        ShowScreenChatWindow();

        ShowNewGuideArrow();

        AddEventListerer();
    }

    void ShowTips()
    {
        if (m_bHasShowTip == false)
        {
            MainLogic.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Studio_Tips1"));
            MainLogic.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Studio_Tips2"));
            MainLogic.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Studio_Tips3"));
            m_bHasShowTip = true;
        }
    }

    /// <summary>
    /// Undoes OnShowWnd: photo capture, media, the guide arrow and both messenger listeners are
    /// detached before the base hide runs.
    /// </summary>
    public override void OnHideWnd()
    {
        PhotoCaptureControl.DettachPhotoCapture();
        MediaPlayerControl.DettachMedia();
        HideNewGuideArrow();

        Messenger.RemoveListener("NewGuide_ShowGuideArrow_StudioClose", ShowNewGuideArrow_Close);

        RemoveEventListener();

        base.OnHideWnd();
    }

    /// <summary>
    /// A successful invite closes the invite panel; the failure handler reopens it instead.
    /// </summary>
    void OnInviteStudioPlayerSuc(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_InviteSuc"));

        m_InviteCtrl.gameObject.SetActive(false);
    }

    void OnEnterPlayer(GameMsgBase msg)
    {
        RefreshStudioPlayer();
    }

    void RefreshStudioPlayer()
    {
        m_PlayerList.RefreshStudioPlayer();
    }

    /// <summary>
    /// The quitting player's id is read from the message, but QuitPlayer only refreshes the button
    /// states and the player list.
    /// </summary>
    void OnQuitPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_QuitStudioPlayer quitMsg = msg as GameMsg_S2C_QuitStudioPlayer;
        QuitPlayer(quitMsg.m_QuitPlayerId);
    }

    void OnNotifyPlayerState(GameMsgBase msg)
    {
        RefreshStudioPlayer();
    }

    /// <summary>
    /// The studio's overall state changed on the server, so local state is switched first and the
    /// buttons are recalculated from it.
    /// </summary>
    void OnNotifyChangeStudioState(GameMsgBase msg)
    {
        StudioData.SwitchState();

        UpdateBtnState();
    }

    void OnKickOutPlayerSuc(GameMsgBase msg)
    {
        GameMsg_S2C_StudioKickOutPlayerSuc kikcPlayerMsg = msg as GameMsg_S2C_StudioKickOutPlayerSuc;

        QuitPlayer(kikcPlayerMsg.m_PlayerRoleId);
    }

    void OnChangeCurtainSuc(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeCurtainSuc curtainMsg = msg as GameMsg_S2C_ChangeCurtainSuc;

        StudioData.ChangeCurtain(curtainMsg.m_CurtainIndex);
    }

    void OnNotifyChangeCurtain(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyChangeCurtain curtainMsg = msg as GameMsg_S2C_NotifyChangeCurtain;

        StudioData.ChangeCurtain(curtainMsg.m_CurtainIndex);
    }

    /// <summary>
    /// Stores the remaining seconds that Update displays. Only the host is asked to renew, and only
    /// for the one-day-before and already-closed notices. For example, m_Time = 3600 gives 60 in
    /// the prompt. Accepting calls CheckRenew(false), which skips a second confirmation.
    /// </summary>
    void OnNotifyStudioSoonClose(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyStudioSoonClose notifyMsg = msg as GameMsg_S2C_NotifyStudioSoonClose;

        StudioData.m_StudioTimeRemain = notifyMsg.m_Time;

        if(StudioData.m_Me.m_bHost == true)
        {
            if (notifyMsg.m_NotifyType == NotifyStudioSoonCloseType.OneDayBeforeClose || notifyMsg.m_NotifyType == NotifyStudioSoonCloseType.HaveClosed)
            {
                int remaindMinite = notifyMsg.m_Time / 60;
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Stuido_TimeRemain", new string[] { string.Empty, remaindMinite.ToString() }),SystemTips.GetTipsContent("All_Renewal"), OnNotifyRenewCallback);
            }
        }
    }

    /// <summary>
    /// The host's own change and the broadcast to other members both start the same group
    /// animation. It runs on the shared MainCoroutine runner rather than on this component.
    /// </summary>
    void OnChangeMovementSuc(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeMovementSuc movementMsg = msg as GameMsg_S2C_ChangeMovementSuc;
        MainCoroutine.mainCoroutine.StartCoroutine(StudioData.PlayGroupAnimation(movementMsg.m_bMovementID));
    }

    void OnNotifyChangeMovement(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyChangeMovement movementMsg = msg as GameMsg_S2C_NotifyChangeMovement;
        MainCoroutine.mainCoroutine.StartCoroutine(StudioData.PlayGroupAnimation(movementMsg.m_bMovementID));
    }

    /// <summary>
    /// Saves the confirmed ready state on the local player before switching state and updating the
    /// guest buttons.
    /// </summary>
    void OnChangePlayerStateSuc(GameMsgBase msg)
    {
        GameMsg_S2C_StudioChangePlayerStateSuc stateMsg = msg as GameMsg_S2C_StudioChangePlayerStateSuc;

        StudioData.m_Me.m_State = stateMsg.m_State;

        StudioData.SwitchState();
        ToggleGuestBtnState(stateMsg.m_State, StudioData.m_Me.m_bHost);
    }

    /// <summary>
    /// Guest layout. Invite and curtain are always disabled for guests. When not ready, the begin
    /// button reads Prepare and single poses are allowed. When ready, it reads Cancel, single poses
    /// are locked, and cancelling is blocked once the studio has begun. Hosts pass through
    /// unchanged.
    /// </summary>
    void ToggleGuestBtnState(byte state, bool isHost)
    {
        if (isHost == false)
        {
            m_InviteImageBtn.isEnabled = false;
            m_ChangeCurtainImageBtn.isEnabled = false;
            if (state == (byte)StudioPlayerState.NotReady)
            {
                m_SingleImageBtn.isEnabled = true;
                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Prepare");
                m_BeginImageBtn.isEnabled = true;
            }
            else if (state == (byte)StudioPlayerState.Ready)
            {
                m_SingleImageBtn.isEnabled = false;
                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Cancel");
                m_BeginImageBtn.isEnabled = StudioData.m_StudioBegin ? false : true;
            }
        }
    }

    /// <summary>
    /// Chooses the layout by role. Hosts use the studio-wide state and guests use their own player
    /// state; nothing happens before StudioData.m_Me exists.
    /// </summary>
    void UpdateBtnState()
    {
        if (StudioData.m_Me != null)
        {
            bool isHost = StudioData.m_Me.m_bHost;
            if (isHost == true)
            {
                ToggleHostBtnState((byte)StudioData.StudioState, isHost);
            }
            else
            {
                ToggleGuestBtnState(StudioData.m_Me.m_State, isHost);
            }
        }
    }

    /// <summary>
    /// Host layout. In Ready the host can invite and pose singly, and the group panel slides back
    /// to y -200. In Begin those are locked and the group action button is enabled. Curtain changes
    /// stay enabled for the host in both states.
    /// </summary>
    void ToggleHostBtnState(byte state, bool isHost)
    {
        if (isHost == true)
        {
            if (state == (byte)StudioState.Ready)
            {
                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Begin");
                m_SingleImageBtn.isEnabled = true;
                m_MultipleImageBtn.isEnabled = false;
                m_InviteImageBtn.isEnabled = true;
                m_MultipleGroupObj.transform.localPosition = new Vector3(0, -200, 0);
            }
            else if (state == (byte)StudioState.Begin)
            {
                m_SingleImageBtn.isEnabled = false;
                m_MultipleImageBtn.isEnabled = true;
                m_InviteImageBtn.isEnabled = false;
                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Cancel");
            }
            m_ChangeCurtainImageBtn.isEnabled = true;
        }
    }

    /// <summary>
    /// The buttons are set from StudioData.StudioState before SwitchState runs, so they reflect the
    /// state as stored when the reply arrives.
    /// </summary>
    void OnChangeStateSuc(GameMsgBase msg)
    {
        ToggleHostBtnState((byte)StudioData.StudioState, StudioData.m_Me.m_bHost);
        StudioData.SwitchState();
    }

    void OnRenewSuc(GameMsgBase msg)
    {
        if(StudioData.m_Me.m_bHost == true)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_RenewSuc"));
        }
    }

    void QuitPlayer(uint playerRoleId)
    {
        UpdateBtnState();

        RefreshStudioPlayer();
    }

    /// <summary>
    /// Refreshes the timer label every frame while time remains. A negative value or a set m_TimeUp
    /// leaves the label as it is.
    /// </summary>
    void Update()
    {
        if (StudioData.m_StudioTimeRemain >= 0 && m_TimeUp == false)
        {
            SetRemaindTime(StudioData.m_StudioTimeRemain);
        }
    }

    /// <summary>
    /// Fills the name, id and server line labels. Only the host can close the studio. Operate
    /// buttons and the player list are set up here, and the name toggle label is made to match
    /// StudioData.m_ShowTitle.
    /// </summary>
    void InitSutdioUI()
    {
        m_StudioNameLabel.text = StudioData.m_StudioName;
        m_StudioIdLabel.text = StudioData.m_StudioId.ToString();

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            m_LabelCurLine.text = mainPlayer.RoleAttr.CurLineName;
        }
        else
        {
            m_LabelCurLine.text = string.Empty;
        }

        if (StudioData.m_Me != null)
        {
            bool isHost = StudioData.m_Me.m_bHost;
            m_CloseImageBtn.isEnabled = isHost;
        }

        ChangeOperateBtnState();

        m_PlayerList.InitSutdioPlayer();

        mbShowName = StudioData.m_ShowTitle;
        if (mbShowName == true)
        {
            m_ShowNameLabel.text = SystemTips.GetTipsContent("Studio_HideNameTxt");
        }
        else
        {
            m_ShowNameLabel.text = SystemTips.GetTipsContent("Studio_ShowNameTxt");
        }
    }
	
    /// <summary>
    /// Before a capture, the scrolling chat, UI cameras and preview UI are hidden so they stay out
    /// of the photo, and the player count is recorded for sharing.
    /// </summary>
    void OnStartPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);
        SetUICamera(false);

        m_PreviewUI.SetActive(false);
        m_PlayCount = StudioData.GetStudioPlayers().Count;
    }

    /// <summary>
    /// Restores the UI after a capture, unless preview mode is on, and tells the server the photo
    /// button was pressed.
    /// </summary>
    void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);

        //预览模式下隐藏拍照后，UI依然是预览的样子
        if (!isPreview)
        {
            SetUICamera(true);
        }

        m_PreviewUI.SetActive(true);

        // 发送瞬间特效
        GameMsg_C2S_PressPhotoButtonAction btnActionMsg = new GameMsg_C2S_PressPhotoButtonAction();
        NetworkMgr.SendMsg(btnActionMsg);
    }

    /// <summary>
    /// Accepts only a boxed StudioType. Lover, Multiple and Single each report their quest function
    /// and switch StudioData.m_StudioType; any other value is ignored. DONT_REQUIRE_LISTENER keeps
    /// the broadcast from failing when nothing listens.
    /// </summary>
    void OnButtonCallback(object obj)
    {
        if (obj == null || !(obj is StudioType))
        {
            Debug.LogError("OnButtonCallback:  Invalid object type !");
            return;
        }

        StudioType studio = (StudioType)obj;
        switch (studio)
        {
            case StudioType.Lover:
                Messenger<uint>.Broadcast("QuestFunction", (uint)FunctionIDs.Venue_Photo_GoCouple, MessengerMode.DONT_REQUIRE_LISTENER);
                StudioData.m_StudioType = studio;
                break;
            case StudioType.Multiple:
                Messenger<uint>.Broadcast("QuestFunction", (uint)FunctionIDs.Venue_Photo_GoGroup, MessengerMode.DONT_REQUIRE_LISTENER);
                StudioData.m_StudioType = studio;
                break;
            case StudioType.Single:
                Messenger<uint>.Broadcast("QuestFunction", (uint)FunctionIDs.Venue_Photo_GoSingle, MessengerMode.DONT_REQUIRE_LISTENER);
                StudioData.m_StudioType = studio;
                break;
            default:
                break;
        }
    }

    #region 分享
    void AddEventListerer()
    {
        Messenger<ShareUIFlag, string>.AddListener("ShareSuc", ShareStudioHandler);
    }

    void RemoveEventListener()
    {
        Messenger<ShareUIFlag, string>.RemoveListener("ShareSuc", ShareStudioHandler);
    }

    /// <summary>
    /// Reacts only to studio shares that ShareData reports as successful. The server receives the
    /// studio type and the player count captured at photo start.
    /// </summary>
    void ShareStudioHandler(ShareUIFlag uiFlag, string ExStr)
    {
        if (uiFlag == ShareUIFlag.Studio)
        {
            bool bShareSuc = ShareData.GetShareState(ShareUIFlag.Studio);
            if (bShareSuc == true)
            {
                ActivityStudioShareData socialData = new ActivityStudioShareData();
                socialData.m_StudioType = (byte)StudioData.m_StudioType;
                socialData.m_PlayerConut = m_PlayCount;

                GameMsg_C2S_ActivitySocialShare msg = new GameMsg_C2S_ActivitySocialShare
                {
                    m_nUIFlag = (int)ShareUIFlag.Studio,
                    m_SocialData = socialData,
                };
                NetworkMgr.SendMsg(msg);
            }
        }
    }
    #endregion
    /// <summary>
    /// Turns each UI camera and its UICamera component on or off together, so that both rendering
    /// and input stop. Null entries are logged and skipped.
    /// </summary>
    void SetUICamera(bool isVisible)
    {
        int count = m_UICameras.Length;
        for (int i = 0; i < count; i++)
        {
            Camera tempCamera = m_UICameras[i];
            if (tempCamera != null)
            {
                tempCamera.enabled = isVisible;
                tempCamera.gameObject.GetComponent<UICamera>().enabled = isVisible;
            }
            else
            {
                Debug.LogError("StudioUI_InteriorCtrl SetUICamera failed.Camera can not be null.");
            }
        }
    }

    /// <summary>
    /// Outside a group studio (BeginGroup false), the group action, begin and invite buttons are
    /// hidden and the remaining buttons and bottom background are moved to fixed positions and a
    /// fixed size. Renew is enabled only for a host in a group studio. The role-based layout is
    /// then applied on top.
    /// </summary>
    void ChangeOperateBtnState()
    {
        if(StudioData.m_Me != null)
        {
            bool isBegin = StudioData.BeginGroup;
            m_MultipleImageBtn.isEnabled = false;
            m_BeginImageBtn.isEnabled = isBegin;
            m_PlayerList.gameObject.SetActive(isBegin);
            bool isHost = StudioData.m_Me.m_bHost;
            m_RenewalsImageBtn.isEnabled = isHost && isBegin;

            if (!isBegin)
            {
                m_MultipleImageBtn.gameObject.SetActive(false);
                m_BeginImageBtn.gameObject.SetActive(false);
                m_InviteImageBtn.gameObject.SetActive(false);
                m_SingleImageBtn.transform.localPosition = new Vector3(221, 35, 0);
                m_ChangeCurtainImageBtn.transform.localPosition = new Vector3(358, 24, 0);
                m_ItemBagImageBtn.transform.localPosition = new Vector3(498, 30, 0);
                m_MallImageBtn.transform.localPosition = new Vector3(617, 30, 0);
                m_BottomBackGround.transform.localPosition = new Vector3(413, 36, 11);
                m_BottomBackGround.transform.localScale = new Vector3(570, 78, 1);
            }
            UpdateBtnState();
        }
    }

    /// <summary>
    /// Hosts send a studio-wide state request, answered by OnChangeStateSuc or OnChangeStateFail.
    /// Guests flip their own state, NotReady to Ready or anything else back to NotReady, answered
    /// by OnChangePlayerStateSuc or OnChangePlayerStateFail.
    /// </summary>
    void OnBeginClickEvent()
    {
        bool isHost = StudioData.m_Me.m_bHost;
        if (isHost == true)
        {
            StudioState studioState = StudioData.StudioState;
            GameMsg_C2S_StudioChangeState changeStateMsg = new GameMsg_C2S_StudioChangeState();
            if (studioState == StudioState.Ready)
            {
                changeStateMsg.m_StudioState = (byte)StudioState.Ready;
            }
            else
            {
                changeStateMsg.m_StudioState = (byte)StudioState.Begin;
            }
            NetworkMgr.SendMsg(changeStateMsg);
        }
        else
        {
            StudioPlayerState studioState = (StudioPlayerState)StudioData.m_Me.m_State;
            GameMsg_C2S_StudioChangePlayerState stateMsg = new GameMsg_C2S_StudioChangePlayerState();
            if (studioState == StudioPlayerState.NotReady)
            {
                stateMsg.m_State = (byte)StudioPlayerState.Ready;
            }
            else
            {
                stateMsg.m_State = (byte)StudioPlayerState.NotReady;
            }
            NetworkMgr.SendMsg(stateMsg);
        }
    }

    void OnBackClickEvent()
    {
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Studio_LeaveStudio"), OnBackYesCallback);
    }

    /// <summary>
    /// Quitting happens only after the player confirms; a refusal from the server is reported by
    /// OnQuitStudioFail.
    /// </summary>
    void OnBackYesCallback()
    {
        GameMsg_C2S_QuitStudio quitMsg = new GameMsg_C2S_QuitStudio();
        NetworkMgr.SendMsg(quitMsg);
    }

    /// <summary>
    /// Unity's Vector3 equality is approximate, so a finished tween counts as one. Clicking during
    /// a tween to full size starts a new tween toward one rather than reversing.
    /// </summary>
    void OnOtherGroupClickEvent()
    {
        if (m_OtherGroupObj.transform.localScale == Vector3.one)
        {
            iTween.ScaleTo(m_OtherGroupObj, Vector3.one * 0.001f, 0.5f);
        }
        else
        {
            iTween.ScaleTo(m_OtherGroupObj, Vector3.one, 0.5f);
        }
    }

    void OnCloseSutdioClickEvent()
    {
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Studio_Close"), OnCloseStudioYesCallback);
    }

    void OnCloseStudioYesCallback()
    {
        GameMsg_C2S_CloseStudio msg = new GameMsg_C2S_CloseStudio();
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// Flips the choice and makes the label offer the opposite action, then applies it to player
    /// and pet titles.
    /// </summary>
    void OnShowNameClickEvent()
    {
        mbShowName = !mbShowName;
        if (mbShowName == true)
        {
            m_ShowNameLabel.text = SystemTips.GetTipsContent("Studio_HideNameTxt");
        }
        else
        {
            m_ShowNameLabel.text = SystemTips.GetTipsContent("Studio_ShowNameTxt");
        }
        StudioData.ShowPlayerTitles(mbShowName);
        StudioData.ShowPetTitle(mbShowName);
    }

    /// <summary>
    /// Starts the individual pose change on the shared coroutine runner, then moves the new-guide
    /// arrow to the photo button.
    /// </summary>
    void OnSingleClickEvent()
    {
        MainCoroutine.mainCoroutine.StartCoroutine(StudioData.ChangeIndividualAction());
        ShowNewGuideArrow_Photo();
    }

    /// <summary>
    /// Requests the next curtain from StudioData; the curtain is applied only when the server
    /// answers through OnChangeCurtainSuc.
    /// </summary>
    void OnChangeCurtainClickEvent()
    {
        GameMsg_C2S_ChangeCurtain curtainMsg = new GameMsg_C2S_ChangeCurtain();
        curtainMsg.m_CurtainIndex = StudioData.GetNextCurtainID();

        NetworkMgr.SendMsg(curtainMsg);
    }

    /// <summary>
    /// Resets the multi-player camera before opening the item bag over this window.
    /// </summary>
    void OnOpenItemBagClickEvent()
    {
        StudioData.ResetMulitCamera();
        UIMgr.ShowUISync(UIFlag.UI_ItemBag,UIID,UIID);
    }

    void OnNotifyRenewCallback()
    {
        CheckRenew(false);
    }

    /// <summary>
    /// The renew button asks for confirmation first, while the close-soon prompt path renews
    /// without asking again.
    /// </summary>
    void OnClickRenew()
    {
        CheckRenew(true);
    }

    /// <summary>
    /// Renews at once when the theme needs no items. Otherwise the player must hold at least the
    /// required count of ReSignCard items. For example, required 2 with 1 held leads to the
    /// purchase offer, which passes the item id as a boxed uint to OnGotoMallCart.
    /// </summary>
    void CheckRenew(bool showTips = true)
    {
        StudioType studioType = StudioData.m_StudioType;
        CStudioThemeInfo info = StudioInfoMgr.GetThemeInfoByID((uint)studioType);

        if (info.m_nRenewRequirtedItemCount == 0)
        {
            OnRenewYesCallBack();
        }
        else
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null)
            {
                CItemBase renewItem = mainPlayer.RoleItem.GetItemByType((uint)ItemType.ReSignCard);
                ushort requiredCount = info.m_nRenewRequirtedItemCount;
                if (renewItem != null && renewItem.Count >= requiredCount)
                {
                    if (showTips)
                    {
                        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Stuido_IsRenew",new string[] { string.Empty, info.m_nRenewRequirtedItemCount.ToString() }), SystemTips.GetTipsContent("All_Renewal"), OnRenewYesCallBack);
                    }
                    else
                    {
                        OnRenewYesCallBack();
                    }

                   
                }
                else
                {
                    string itemName = string.Empty;
                    CItemInfo itemInfo = ItemDataMgr.GetByID((uint)ItemType.ReSignCard);
                    if (itemInfo != null)
                    {
                        itemName = itemInfo.m_strName;
                    }
                    string content = SystemTips.GetTipsContent("Signin_NoReSignCard", new string[] { string.Empty, itemName });
                    TipsBoxMgr.ShowYesNoTipsBox(content, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (uint)ItemType.ReSignCard);
                }
            }
            else
            {
                Debug.LogError("StudioUI_InteriorCtrl CheckRenew, NewPlayer can not be null.");
            }

        }

    }

    /// <summary>
    /// Sends the renewal request; OnRenewSuc and OnRenewFail handle the answer.
    /// </summary>
    void OnRenewYesCallBack()
    {
        GameMsg_C2S_StudioRenew msg = new GameMsg_C2S_StudioRenew();
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// Resets the multi-player camera before opening the mall over this window, as the item bag
    /// does.
    /// </summary>
    void OnOpenMallClickEvent()
    {
        StudioData.ResetMulitCamera();
        UIMgr.ShowUISync(UIFlag.UI_Mall, UIID, UIID);
    }

    /// <summary>
    /// Stops with a tip when the studio already has the theme's maximum player count. Lover studios
    /// can invite only the partner, who must be a friend with state 0. Other types list every
    /// friend with state 0 who is not yet in the studio. The invite panel is then shown and
    /// initialised.
    /// </summary>
    void OnInviteClickEvent()
    {
        CStudioThemeInfo info = StudioInfoMgr.GetThemeInfoByID((uint)StudioData.m_StudioType);
        if (info == null)
        {
            return;
        }
        int count = StudioData.GetStudioPlayers().Count;
        if(count == info.m_MaxPlayerCount)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Stuido_InviteeMaxPlayer"));
        }
        else
        {
            List<FriendInfo> list = new List<FriendInfo>();
            if (StudioData.m_StudioType == StudioType.Lover)
            {
                if (CoupleData.m_HasCouple == false)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_NoCouple"));
                    return;
                }
                else
                {
                    FriendInfo friendInfo = FriendData.GetFriend(CoupleData.m_MyCoupleInfo.m_CoupleRoleId);
                    if (friendInfo != null && friendInfo.m_State == 0)
                    {
                        list.Add(friendInfo);
                        m_InviteCtrl.ResetInviteFriendList(list, InviteeType.Studio);
                    }
                }
            }
            else
            {
                List<FriendInfo> friendList = FriendData.m_FriendList;
                int con = friendList.Count;
                for (int i = 0; i < con; i++)
                {
                    FriendInfo tempInfo = friendList[i];
                    if (tempInfo != null)
                    {
                        if (tempInfo.m_State == 0 && StudioData.GetStudioPlayer(tempInfo.m_nRoleID) == null)
                        {
                            list.Add(tempInfo);
                        }
                    }
                    else
                    {
                        Debug.LogError("StudioUI_InteriorCtrl OnInviteClickEvent failed.Var can not be null.");
                    }
                }
                m_InviteCtrl.ResetInviteFriendList(list, InviteeType.Studio);
            }
            
            m_InviteCtrl.gameObject.SetActive(true);
            m_InviteCtrl.InitInvite();
        }
    }

    /// <summary>
    /// Formats seconds as HH:MM:SS, dropping whole days. For example, 90061 seconds gives 3661
    /// after the 86400 modulo, so 01, then 61 after the 3600 modulo, so 01 minute, and 1 second:
    /// "01:01:01". Zero or less marks the time as up and shows zeros.
    /// </summary>
    void SetRemaindTime(float times)
    {
        if (times > 0)
        {
            int hour = ((int)(times % 86400) / 3600);
            int minite = ((int)(times % 3600) / 60);
            int secb = ((int)times % 60);
            m_Time.text = hour.ToString("D2") + ":" + minite.ToString("D2") + ":" + secb.ToString("D2");
        }
        else
        {
            m_TimeUp = true;
            m_Time.text = "00:00:00";
        }
    }

    /// <summary>
    /// Expects arr[0] to be a List&lt;uint&gt; of role ids and arr[1] a boxed byte invite type; any
    /// other shape throws on the cast.
    /// </summary>
    void RequestInvite(object[] arr)
    {
        List<uint> idlist = (List<uint>)arr[0];
        byte inviteType = (byte)arr[1];

        NetworkMgr.SendMsg(new GameMsg_C2S_InviteStudioPlayer { mInviteList = idlist, mInviteType = inviteType });
    }

    /// <summary>
    /// Public so the player list can kick a member; the result comes back to OnKickOutPlayerSuc or
    /// OnKickOutPlayerFail.
    /// </summary>
    public void RequestKickOutPlayer(uint roleId)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_StudioKickOutPlayer { m_PlayerRoleId = roleId});
    }

    void OnMultipleClickEvent()
    {
        MultiPanelMoveToggle();
    }

    /// <summary>
    /// Slides the group panel over half a second in local space, hiding it at y -200 when it is at
    /// exactly 0 and showing it otherwise.
    /// </summary>
    void MultiPanelMoveToggle()
    {
        Hashtable hash = new Hashtable();
        hash.Add("time", 0.5f);
        hash.Add("islocal", true);
        if (m_MultipleGroupObj.transform.localPosition.y == 0)
        {
            hash.Add("position", new Vector3(0, -200, 0));
        }
        else
        {
            hash.Add("position", Vector3.zero);
        }
        iTween.MoveTo(m_MultipleGroupObj,hash);
    }

    /// <summary>
    /// Owned group actions are sent straight away. Otherwise the player is asked to spend the
    /// action's consume count of item 31021, or offered a purchase when holding too few.
    /// </summary>
    public void OnSelectGroup(int index)
    {
        m_TempGroupActionID = (byte)index;
        if(StudioData.HasGroupAction((ushort)index))
        {
            OnSelectGroupYesCallback();
        }
        else
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null)
            {
                CStudioGroupActionInfo info = StudioInfoMgr.GetGroupActionInfoByID((uint)index);
                CItemBase renewItem = mainPlayer.RoleItem.GetItemByType(31021);
                ushort requiredCount = info.m_nConsumeItemCount;
                if (renewItem != null && renewItem.Count >= requiredCount)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Stuido_GroupActionCardTip", new string[] { string.Empty, requiredCount.ToString() }), OnSelectGroupYesCallback);
                }
                else
                {
                    string itemName = string.Empty;
                    CItemInfo itemInfo =  ItemDataMgr.GetByID(31021);
                    if (itemInfo != null)
                    {
                        itemName = itemInfo.m_strName;
                    }
                    string content = SystemTips.GetTipsContent("Signin_NoReSignCard", new string[] { string.Empty, itemName });
                    TipsBoxMgr.ShowYesNoTipsBox(content, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, 31021u);
                }
            }
            else
            {
                Debug.LogError("StudioUI_InteriorCtrl OnSelectGroup, NewPlayer can not be null.");
            }
        }
    }

    /// <summary>
    /// The boxed value must be a uint, which is why the callers pass the item ids as uint. Opens
    /// the mall cart with that single item.
    /// </summary>
    private void OnGotoMallCart(object idObj)
    {
        // The boxed value must be a uint, which is why the callers pass the item ids as uint.
        uint itemId = (uint)idObj;
        int type = (int)CartControl.CartType.Item;
        List<uint> list = new List<uint>();
        list.Add(itemId);
        CartControl.CallMallCart((CartControl.CartType)type, list);
    }

    void OnSelectGroupYesCallback()
    {
        GameMsg_C2S_ChangeMovement movementMsg = new GameMsg_C2S_ChangeMovement();
        movementMsg.m_bMovementID = m_TempGroupActionID;
        NetworkMgr.SendMsg(movementMsg);
    }

    /// <summary>
    /// Flips the UI cameras to the opposite of the current preview flag, then records the new flag.
    /// </summary>
    void OnClickPreview()
    {
        if (isPreview)
        {
            SetUICamera(true);
        }
        else
        {
            SetUICamera(false);
        }

        isPreview = !isPreview;
    }

    void OnQuitStudioFail(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_QuitFail"));
    }

    /// <summary>
    /// The failure handlers share one pattern: the error byte is cast to its enum and the enum's
    /// name is appended to a key prefix. An unnamed value becomes its number in the key.
    /// </summary>
    void OnCloseStudioFail(GameMsgBase msg)
    {
        GameMsg_S2C_CloseStudioFail closeMsg = msg as GameMsg_S2C_CloseStudioFail;
        CloseStudioError closeserror = (CloseStudioError)closeMsg.m_ErrorType;
        string key = "Stuido_CloseFail_" + closeserror.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(key));
    }

    /// <summary>
    /// Reopens the invite panel after the error tip so the player can pick again.
    /// </summary>
    void OnInviteStudioPlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_InviteStudioPlayerFail inviteMsg = (GameMsg_S2C_InviteStudioPlayerFail)msg;
        InviteStudioError inviteError =  (InviteStudioError)inviteMsg.m_ErrorType;
        string key = "Studio_InviteFail_" + inviteError.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(key));

        m_InviteCtrl.gameObject.SetActive(true);
    }

    void OnKickOutPlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_StudioKickOutPlayerFail kickMsg = msg as GameMsg_S2C_StudioKickOutPlayerFail;

        KickStudioPlayerError kickError = (KickStudioPlayerError)kickMsg.m_ErrorType;
        string key = "Stuido_KickPlayerError_" + kickError.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(key));
    }

    void OnChangeCurtainFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeCurtainFail curtainMsg = msg as GameMsg_S2C_ChangeCurtainFail;

        ChangeStudioBGError curtainError = (ChangeStudioBGError)curtainMsg.m_ErrorType;
        string key = "Studio_ChangeCurtainFail_" + curtainError.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(key));
    }

    void OnChangeMovementFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeMovementFail movementMsg = msg as GameMsg_S2C_ChangeMovementFail;

        ChangeStudioActionError movementError = (ChangeStudioActionError)movementMsg.m_ErrorType;
        string key = "Studio_ChangeActionFail_" + movementError.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(key));
    }

    void OnChangeStateFail(GameMsgBase msg)
    {
        GameMsg_S2C_StudioChangeStateFail stateMsg = msg as GameMsg_S2C_StudioChangeStateFail;

        ChangeStudioStateError stateError = (ChangeStudioStateError)stateMsg.m_ErrorType;
        string key = "Stuido_ChangeStateError_" + stateError.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(key));
    }

    void OnChangePlayerStateFail(GameMsgBase msg)
    {
        GameMsg_S2C_StudioChangePlayerStateFail stateMsg = msg as GameMsg_S2C_StudioChangePlayerStateFail;

        StudioPlayerChangeStateError stateError = (StudioPlayerChangeStateError)stateMsg.m_ErrorType;
        string key = "Stuido_ChangePlayerStateFail_" + stateError.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(key));
    }

    void OnRenewFail(GameMsgBase msg)
    {
        GameMsg_S2C_StudioRenewFail renewMsg = msg as GameMsg_S2C_StudioRenewFail;

        RenewStudioError renewError = (RenewStudioError)renewMsg.m_ErrorType;
        string key = "Studio_RenewFail_" + renewError.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(key));
    }

    /// <summary>
    /// Reloads the small and horn chat records into their windows if a chat controller is assigned.
    /// </summary>
    void ShowScreenChatWindow()
    {
        if (m_chatUI_HSCtrl != null)
        {
            m_chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
            m_chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
        }
    }

    /// <summary>
    /// Every guide arrow also requires the current guide step to be GuidePhoto. The close arrow
    /// appears only when the guide quest state is exactly 4.
    /// </summary>
    void ShowNewGuideArrow_Close()
    {
        if (NewGuideData.m_GuideQuestState == 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, LoveDance.Client.Logic.GuideArrow.GuideArrowDir.L2R);
        }
    }

        /// <summary>
        /// Photo arrow for guide quest states below 4, shown after a single pose.
        /// </summary>
        void ShowNewGuideArrow_Photo()
        {
            if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide())
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuidePhotoDock, LoveDance.Client.Logic.GuideArrow.GuideArrowDir.L2R);
            }
        }

    /// <summary>
    /// Pose arrow for guide quest states below 4, pointing top to bottom, shown when the window
    /// opens.
    /// </summary>
    void ShowNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuidePoseDock, LoveDance.Client.Logic.GuideArrow.GuideArrowDir.T2B);
        }
    }

    /// <summary>
    /// Detaches the arrow for quest states up to 4, covering both the earlier arrows and the close
    /// arrow.
    /// </summary>
    void HideNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState <= 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuidePhoto;
    }

    /// <summary>
    /// Passes the other player's info message on to the shared global handler.
    /// </summary>
    void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        GlobalFunc.GetOtherPlayerInfo(msg);
    }
}
