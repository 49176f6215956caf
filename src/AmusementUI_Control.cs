/*
 * Drives the window shown while the player is inside an amusement room. It swaps between a room
 * layout and a device layout, and keeps room labels, host-only buttons, the guest list and device
 * buttons in step with AmusementData. Button clicks become client-to-server messages sent through
 * NetworkMgr. Replies come back through handlers registered in Start: failure handlers show a tips
 * box, while success and event handlers re-read AmusementData and refresh widgets, mostly through
 * SetDeviceInviteBtn and SetRequestCoupleBtn. OnAwake publishes the instance through a static
 * accessor, and OnShowWnd runs InitRoom, which starts in the room layout.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Amusement;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Amusement;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.TimeEgg;
using LoveDance.Client.Network.TimeEgg;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Logic.Chat;

/// <summary>
/// Window controller built on UIWnd. The private OnClick and On handlers below have no callers
/// inside this class, so they are reached from outside it, through button messages, the FSM or
/// NetObserver.
/// </summary>
public class AmusementUI_Control : UIWnd
{
    /// <summary>
    /// Optional; ShowScreenChatWindow skips the chat refresh when this is not assigned.
    /// </summary>
    [SerializeField]
    private ChatUI_HSCtrl chatUI_HSCtrl;
    [SerializeField]
    private Transform m_MediaPlayerDock;
    /// <summary>
    /// Parent the message box is docked to in the room layout; it is detached in the device layout
    /// and on hide.
    /// </summary>
    [SerializeField]
    private Transform m_MsgBoxDock;    
    [SerializeField]
    private Transform m_PhotoCaptureDock;
    /// <summary>
    /// Every camera in this array is turned off while a photo is taken and by ShowAllUI(false), and
    /// turned back on afterwards.
    /// </summary>
    [SerializeField]
    private Camera[] m_UICameras;
    /// <summary>
    /// Shown in the device layout only for BehaviourUIType.OnDeviceUI; ChangeOnDeviceUI can also
    /// toggle it directly.
    /// </summary>
    [SerializeField]
    private GameObject m_OnDeviceUI;
    /// <summary>
    /// Shown in the room layout and hidden in the device layout.
    /// </summary>
    [SerializeField]
    private GameObject m_OffDeviceUI;
    [SerializeField]
    private AmusementUI_Invite m_Invite;
    [SerializeField]
    private AmusementUI_ChangeInfo m_RoomInfo;
    [SerializeField]
    private AmusementUI_GuestList m_GuestList;
    [SerializeField]
    private AmusementUI_OptionList m_OptionList;
    /// <summary>
    /// Receives an OnClick event from OnClickBlocking and OnBoardToShow; what that event does is
    /// defined inside the FSM.
    /// </summary>
    [SerializeField]
    private PlayMakerFSM m_FSM;
    /// <summary>
    /// Only its active state is read: OnBoardToShow acts only while this blocker is active.
    /// </summary>
    [SerializeField]
    private BoxCollider m_GuestBlock;
    [SerializeField]
    private UILabel m_GuestCount;
    [SerializeField]
    private UILabel m_RoomID;
    [SerializeField]
    private UILabel m_RoomName;
    /// <summary>
    /// Visible exactly when AmusementData.m_HasPwd is set, in InitRoom and OnRefreshRoomInfo.
    /// </summary>
    [SerializeField]
    private UISprite m_RoomLock;
    /// <summary>
    /// Host-only room button, shown for the host and hidden otherwise by InitRoom,
    /// OnRefreshRoomHost and OnPlayerQuit.
    /// </summary>
    [SerializeField]
    private UIImageButton m_RoomBtn;
    [SerializeField]
    private UIImageButton m_RoomInviteBtn;
    [SerializeField]
    private UILabel m_RoomInviteBtnLab;
    [SerializeField]
    private UIImageButton m_DeviceInviteBtn;
    [SerializeField]
    private UILabel m_DeviceInviteBtnLab;
    [SerializeField]
    private Glob_FlyStateControl m_FlyStateCtrl;

    [SerializeField]
    private UIImageButton m_RequestCoupleBtn;
    [SerializeField]
    private UILabel m_RequestCoupleBtnLab;
    /// <summary>
    /// Label colour used only while the couple button is enabled; the disabled state uses white.
    /// </summary>
    [SerializeField]
    private Color32 m_RequestCoupleBtnCor;

    /// <summary>
    /// Shows the main player's current line name, or empty text when there is no main player.
    /// </summary>
    [SerializeField]
    private UILabel m_CurrentLine;

    /// <summary>
    /// Shown only when the main player is alone on a time-egg device in a scene that already has an
    /// egg; see SetTimeEgg.
    /// </summary>
    [SerializeField]
    private UIImageButton m_RequestOpenSelfTimeEggBtn;
    /// <summary>
    /// Optional; InitRoom activates it only when some scene item has DeviceID 9.
    /// </summary>
    [SerializeField]
    private TimeEggBtn_Ctrl m_TimeEggCtrl;
    [SerializeField]
    private Vehicle_StateControl m_VehicleControl;

    /// <summary>
    /// Set in OnAwake and cleared in OnDestroyWnd, so the accessor returns null outside that span.
    /// </summary>
    private static AmusementUI_Control s_AmusementControl = null;
    public static AmusementUI_Control amusementcontrol
    {
        get { return s_AmusementControl; }
    }

    /// <summary>
    /// Current layout. OnClickInviteBtn picks the invite list from it, and None stays in place
    /// until ChangeToRoomUI or ChangeToDeviceUI runs.
    /// </summary>
    private enum UIType
    {
        None,
        Room,
        Device,
    }
    private UIType m_CurUIType;
    /// <summary>
    /// Next pose OnClickActionBtn requests; reset to 0 whenever the layout changes or the pose is
    /// stopped.
    /// </summary>
    private int m_PoseIndex;
    /// <summary>
    /// When true, SetDeviceInviteBtn leaves the device invite button disabled.
    /// ChangeDeviceInviteBtn sets it, and it is cleared when the main player stops using an item.
    /// </summary>
    private bool m_ForbiddenInvite = false;
    public override void OnAwake()
    {       
        s_AmusementControl = this;
    }

    public override void OnDestroyWnd()
    {
        s_AmusementControl = null;        
    }

    /// <summary>
    /// Refreshes the chat windows and docks photo capture with callbacks that hide and restore the
    /// UI cameras. It then hooks the joystick and fills the room UI through InitRoom before handing
    /// over to the base window.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        ShowScreenChatWindow();

        // Attach PhotoCapture.
        PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock, false, new PhotoCaptureControl.StartPhotoCallback(OnStartPhotoCallback),
            new PhotoCaptureControl.FinishPhotoCallback(OnEndPhotoCallback), ShareUIFlag.None);
        // Any joystick movement cancels auto-move and sends a stop-pose request; see
        // OnJoystickMoved.
        JoystickControl.Singletion.AddMoveCallBack(OnJoystickMoved);
        InitRoom();
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Undoes the docking done while shown: the media player and message box attached by
    /// ChangeToRoomUI, and the photo capture attached in OnShowWnd.
    /// </summary>
    public override void OnHideWnd()
    {
        MediaPlayerControl.DettachMedia();
        MsgBoxUI_BoxCtrl.DettachMsgBox();

        // Dettach PhotoCapture.
        PhotoCaptureControl.DettachPhotoCapture();
        base.OnHideWnd();
    }

    /// <summary>
    /// Switches to the room layout. It docks the media player and message box into this window,
    /// shows the off-device panel, restarts pose cycling at 0 and refreshes the time-egg animation.
    /// </summary>
    public void ChangeToRoomUI()
    {
        m_CurUIType = UIType.Room;
        m_PoseIndex = 0;
        MediaPlayerControl.AttachMedia(m_MediaPlayerDock);
        MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
        m_OnDeviceUI.SetActive(false);
        m_OffDeviceUI.SetActive(true);
        m_TimeEggCtrl.ChangeTimeEggAni();

        // The vehicle control is shown, and its state rechecked, only while the Vehicle function
        // switch is on.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Vehicle))
        {
            m_VehicleControl.gameObject.SetActive(true);
            m_VehicleControl.CheckVehicleState();
        }
        else
        {
            m_VehicleControl.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Switches to the device layout: the media player and message box are detached and the
    /// off-device panel is hidden. Only BehaviourUIType.OnDeviceUI also shows the on-device panel
    /// and hides the vehicle control; other types leave both as they were.
    /// </summary>
    public void ChangeToDeviceUI(BehaviourUIType behaviourUIType)
    {
        m_CurUIType = UIType.Device;
        m_PoseIndex = 0;
        MediaPlayerControl.DettachMedia();
        MsgBoxUI_BoxCtrl.DettachMsgBox();
        m_OffDeviceUI.SetActive(false);
        if (behaviourUIType == BehaviourUIType.OnDeviceUI)
        {
            m_OnDeviceUI.SetActive(true);
            m_VehicleControl.gameObject.SetActive(false);
        }
        else if (behaviourUIType == BehaviourUIType.OneShotAniUI)
        {
        }
    }

    public void ChangeOnDeviceUI(bool show)
    {
        m_OnDeviceUI.SetActive(show);
    }

    /// <summary>
    /// Applies the flag only when the list holds the item index the main player is on. With
    /// sceneItem {3, 5} and m_MeItemIndex 5 the flag is stored and the button refreshed; with
    /// m_MeItemIndex 7 nothing changes.
    /// </summary>
    public void ChangeDeviceInviteBtn(List<int> sceneItem,bool forbidden)
    {
        if (sceneItem.Contains(AmusementData.m_MeItemIndex))
        {
            m_ForbiddenInvite = forbidden;
            SetDeviceInviteBtn();
        }
    }

    /// <summary>
    /// Resets pose cycling so the next action click starts from the first pose, then sends a
    /// stop-pose action. The message's action type is read from the param object, so the two always
    /// agree.
    /// </summary>
    public void RequestStopPose()
    {
        m_PoseIndex = 0;
        AmusementActionParam_StopPose param = new AmusementActionParam_StopPose();

        GameMsg_C2S_DoAmusementAction GameMsg_C2S_DoAmusementAction = new GameMsg_C2S_DoAmusementAction()
        { m_ActionType = param.ActionType, m_Param = param };
        NetworkMgr.SendMsg(GameMsg_C2S_DoAmusementAction);
    }

    /// <summary>
    /// Asks the server to invite the given role onto the main player's current device, as a generic
    /// amusement action.
    /// </summary>
    public void RequestInviteDevice(uint roleID)
    {
        AmusementActionParam_Invite param = new AmusementActionParam_Invite();
        param.m_RoleID = roleID;

        GameMsg_C2S_DoAmusementAction GameMsg_C2S_DoAmusementAction = new GameMsg_C2S_DoAmusementAction()
        { m_ActionType = param.ActionType, m_Param = param };
        NetworkMgr.SendMsg(GameMsg_C2S_DoAmusementAction);
    }

    /// <summary>
    /// Passes the caller's list to the message as it is; the reply arrives in OnInvitePlayerSuc or
    /// OnInvitePlayerFail.
    /// </summary>
    public void RequestInvitePlayer(List<uint> inviteList)
    {
        GameMsg_C2S_InviteAmusementPlayer msg = new GameMsg_C2S_InviteAmusementPlayer();
        msg.mInviteList = inviteList;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// Sends the new room name and password together; success is shown by OnRefreshRoomInfo and
    /// failure by OnChangeInfoFail.
    /// </summary>
    public void RequestChangeInfo(string newName, string newPwd)
    {
        GameMsg_C2S_ChangeAmusementRoomInfo msg = new GameMsg_C2S_ChangeAmusementRoomInfo();
        msg.m_NewName = newName;
        msg.m_NewPwd = newPwd;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// Hands the host role to another player; the result arrives in OnRefreshRoomHost or
    /// OnChangeHostFail.
    /// </summary>
    public void RequestSetHost(uint roleID)
    {
        GameMsg_C2S_ChangeAmusementRoomHost msg = new GameMsg_C2S_ChangeAmusementRoomHost();
        msg.m_NewHostID = roleID;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// Asks the server to remove the given role from the room; only a failure reply is handled
    /// here, by OnKickPlayerFail.
    /// </summary>
    public void RequestKickPlayer(uint roleID)
    {
        GameMsg_C2S_KickAmusementPlayer msg = new GameMsg_C2S_KickAmusementPlayer();
        msg.m_RoleId = roleID;
        NetworkMgr.SendMsg(msg);
    }

    public void RequestAddToDanceGroup(uint roleID)
    {
        MainLogic.RequestAddToDanceGroup(roleID);
    }

    /// <summary>
    /// Registers each server reply this window reacts to. Each handler casts the message to the
    /// class paired with its id, so an id must keep pointing at a handler that expects its message
    /// class. It also listens for the ShowAllUI messenger event, which OnDestroyEx removes.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_QuitAmusementRoomFail, OnQuitRoomFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ChangeAmusementRoomInfoSuc, OnRefreshRoomInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ChangeAmusementRoomInfoFail, OnChangeInfoFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_KickAmusementPlayerFail, OnKickPlayerFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ChangeAmusementRoomHostSuc, OnRefreshRoomHost);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ChangeAmusementRoomHostFail, OnChangeHostFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_InviteAmusementPlayerSuc, OnInvitePlayerSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_InviteAmusementPlayerFail, OnInvitePlayerFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_EnterAmusementPlayer, OnPlayerEnter);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_QuitAmusementPlayer, OnPlayerQuit);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DoAmusementActionFail, OnDoActionFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DoAmusementActionSuc, OnDoActionSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_AmusementEventNotic, OnAmusementEvent);                
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SyncRoleTimeEggInfo, OnSyncRoleTimeEggInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ChangePlayerNameResult, OnChangeName);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_OtherPlayerInfo, OnGetOtherPlayerInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ReceiveCarpoolVehicle, OnReceiveCarpoolVehicle);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ReplyCarpoolVehicle, OnReplyCarpoolVehicle);
        Messenger<bool>.AddListener("ShowAllUI", OnShowAllUI);
    }
    /// <summary>
    /// Removes the ShowAllUI listener before base teardown, so the messenger stops calling this
    /// window once it is destroyed.
    /// </summary>
    public override void OnDestroyEx()
    {
        Messenger<bool>.RemoveListener("ShowAllUI", OnShowAllUI);
        base.OnDestroyEx();
    }

    /// <summary>
    /// Hides or shows the whole UI. It toggles every UI camera and enables or disables the collider
    /// of each active UIButtonMessage in the scene, so hidden buttons cannot be clicked. Both paths
    /// end with SwitchingControl.HideSwitching.
    /// </summary>
    void OnShowAllUI(bool isShow)
    {
        for (int i = 0; i < m_UICameras.Length; ++i)
        {
            m_UICameras[i].enabled = isShow;
        }

        if (!isShow)
        {
            // The search covers every active UIButtonMessage in the scene, not only this window's,
            // so buttons of other windows lose their colliders too.
            UIButtonMessage[] btnMsgs = FindObjectsOfType(typeof(UIButtonMessage)) as  UIButtonMessage[];
            for (int i = 0; i < btnMsgs.Length; i++)
            {
                Collider col = btnMsgs[i].GetComponent<Collider>();
                 // Buttons without a collider are skipped.
                 if (col)
                {
                    col.enabled = false;
                }
            }

            // Starts AmusementData.DelayToShowUI with 3.0 seconds as a coroutine owned by this
            // component, so it ends if this component is destroyed.
            StartCoroutine(AmusementData.DelayToShowUI(3.0f));
        }
        else            
        {

            // Showing the UI also turns the mouse cursor back on.
            Screen.showCursor = true;
            UIButtonMessage[] btnMsgs = FindObjectsOfType(typeof(UIButtonMessage)) as  UIButtonMessage[];
            for (int i = 0; i < btnMsgs.Length; i++)
            {
                Collider col = btnMsgs[i].GetComponent<Collider>();
                if (col)
                {
                    col.enabled = true;
                }
            }
        }
        SwitchingControl.HideSwitching();
    }

    /// <summary>
    /// Called by PhotoCaptureControl when a photo starts. It stops the chat scroll animation and
    /// turns off every UI camera; OnEndPhotoCallback reverses both.
    /// </summary>
    void OnStartPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);
        for (int i = 0; i < m_UICameras.Length; i++)
        {
            m_UICameras[i].enabled = false;
        }
    }
    void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);
        for (int i = 0; i < m_UICameras.Length; i++)
        {
            m_UICameras[i].enabled = true;
        }
    }

    /// <summary>
    /// Rebuilds the small chat and horn chat lists so messages that arrived earlier are visible
    /// when the window opens.
    /// </summary>
    void ShowScreenChatWindow()
    {
        if (chatUI_HSCtrl != null)
        {
            chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
            chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
        }
    }

    /// <summary>
    /// Stops auto-move first, then sends the stop-pose request, which also resets m_PoseIndex.
    /// </summary>
    void OnJoystickMoved()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        player.MovementMotor.StopAutoMove();
        RequestStopPose();
    }

    /// <summary>
    /// Fills the whole room UI from AmusementData: room layout, closed invite and info panels, lock
    /// icon, host-only controls, fly state, vehicle control, labels and the time-egg button.
    /// </summary>
    void InitRoom()
    {
        ChangeToRoomUI();
        m_Invite.gameObject.SetActive(false);
        m_RoomInfo.gameObject.SetActive(false);
        m_OptionList.HideObject();

        if (AmusementData.m_HasPwd)
            m_RoomLock.gameObject.SetActive(true);
        else
            m_RoomLock.gameObject.SetActive(false);

        // In a room of type Other the player is never treated as host, which also hides the
        // host-only controls below.
        if (AmusementData.m_RoomType == (int)RoomType.Other)
            AmusementData.m_IsHost = false;

        if (AmusementData.m_IsHost)
        {
            m_RoomBtn.gameObject.SetActive(true);
            m_RoomInviteBtn.isEnabled = true;
        }
        else
        {
            m_RoomBtn.gameObject.SetActive(false);
            m_RoomInviteBtn.isEnabled = false;
        }
        if (m_FlyStateCtrl != null)
        {
            m_FlyStateCtrl.AttachFlyState();
        }

        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Vehicle))
        {
            m_VehicleControl.gameObject.SetActive(true);
            m_VehicleControl.CheckVehicleState();
        }
        else
        {
            m_VehicleControl.gameObject.SetActive(false);
        }

        // D3 pads the id to at least three digits: 7 becomes 007, while 1234 stays 1234.
        m_RoomID.text = AmusementData.m_RoomId.ToString("D3");          
        m_RoomName.text = AmusementData.m_RoomName.ToString();
        // Shown as guests over capacity, so 3 guests in a room for 8 reads 3/8. The same text is
        // rebuilt in OnClickGuestBtn, OnPlayerEnter and OnPlayerQuit.
        m_GuestCount.text = AmusementData.m_GuestList.Count.ToString() + "/" + AmusementData.m_RoomCapacity.ToString();
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            m_CurrentLine.text = player.RoleAttr.CurLineName;
        }
        else
        {
            m_CurrentLine.text = string.Empty;
            Debug.LogError("AmusementUI_Control InitRoom, NewPlayer can not be null.");
        }

        if (m_TimeEggCtrl != null)
        {
            bool isShow = false;
            // The time-egg button is shown only if some SceneItem has DeviceID 9, and Init runs
            // only in that case.
            SceneItem[] sceneItems = FindObjectsOfType(typeof(SceneItem)) as SceneItem[];
            for (int i = 0; i < sceneItems.Length; i++)
            {
                if (sceneItems[i].DeviceID == 9)
                {
                    isShow = true;
                    break;
                }
            }
            m_TimeEggCtrl.gameObject.SetActive(isShow);
            if (isShow)
            {
                m_TimeEggCtrl.Init();
            }
        }
    }

    /// <summary>
    /// Starts from a disabled button with the invite-all label. It enables the button only when the
    /// main player's item exists, invites are not forbidden, the item's invite type is not Other
    /// and no other player is on the item. The label key then follows the invite type and the main
    /// player's sex, and a time-egg device overrides it.
    /// </summary>
    void SetDeviceInviteBtn()
    {
        m_DeviceInviteBtn.isEnabled = false;
        m_DeviceInviteBtnLab.color = Color.white;
        m_DeviceInviteBtnLab.text = SystemTips.GetTipsContent("Amusement_InviteAll");

        SceneItem sceneItem = CSceneBehaviour.Current.GetSceneObjByIndex(AmusementData.m_MeItemIndex);
        if (sceneItem != null && !m_ForbiddenInvite && sceneItem.InviteType != (int)Invite_Type.Other)
        {
            List<uint> roleID = AmusementData.GetOtherPlayerOnItem(sceneItem.ItemIndex, AmusementData.m_MeInfo.m_RoleId);
            if (roleID.Count == 0)
            {
                m_DeviceInviteBtn.isEnabled = true;
                PlayerBase player = CommonLogicData.MainPlayer;                

                string invite = string.Empty;
                if (sceneItem.InviteType == (int)Invite_Type.Common)
                {
                    invite = "Amusement_InviteAll";
                }
                else if (sceneItem.InviteType == (int)Invite_Type.Equal)
                {
                    // Equal invites the same sex as the main player: a boy gets the invite-boy
                    // text, and a girl, or no main player, gets the invite-girl text.
                    invite = (player != null) && player.RoleAttr.IsBoy ? "Amusement_InviteBoy" : "Amusement_InviteGirl";
                }
                else if (sceneItem.InviteType == (int)Invite_Type.Opposite)
                {
                    // Opposite flips that rule: a boy gets the invite-girl text, and anyone else
                    // gets the invite-boy text.
                    invite = (player != null) && player.RoleAttr.IsBoy ? "Amusement_InviteGirl" : "Amusement_InviteBoy";
                }


                // 笑果设备
                if (sceneItem.DeviceID == (int)DeviceIDType.TimeEgg)
                {
                    // On a time-egg device the key becomes the create tip, unless this scene
                    // already has an egg.
                    invite = "Amusement_CreateTimeEgg";
                    TimeEggInfo curTimeEgg = TimeEggData.GetTimeEggByID(AmusementData.m_SceneId);
                    if (curTimeEgg != null)
                    {
                        // An egg whose end time is zero or less can be opened. End time 0 gives
                        // the open tip, while end time 500 keeps the create text but disables the
                        // button again.
                        if (curTimeEgg.m_EndTime <= 0)
                        {
                            invite = "Amusement_OpenTimeEgg";
                        }
                        else
                        {
                            m_DeviceInviteBtn.isEnabled = false;
                            m_DeviceInviteBtnLab.color = Color.white;
                        }
                    }
                }

                m_DeviceInviteBtnLab.text = SystemTips.GetTipsContent(invite);
            }
        }
    }

    /// <summary>
    /// Shown only on an item whose behaviour is PlayerExpressLoveOnDevice. It is enabled there only
    /// when the main player has no couple and at least one other player is on the same item;
    /// otherwise it stays disabled with a white label, or hidden.
    /// </summary>
    void SetRequestCoupleBtn()
    {
        m_RequestCoupleBtn.isEnabled = false;
        m_RequestCoupleBtnLab.color = Color.white;

        m_RequestCoupleBtn.gameObject.SetActive(false);
        SceneItem sceneItem = CSceneBehaviour.Current.GetSceneObjByIndex(AmusementData.m_MeItemIndex);
        if (sceneItem != null && sceneItem.SceneBehaviour.BehaviourID == BehaviourID.PlayerExpressLoveOnDevice)
        {
            m_RequestCoupleBtn.gameObject.SetActive(true);

            if (CoupleData.m_HasCouple == false)
            {
                List<uint> roleID = AmusementData.GetOtherPlayerOnItem(AmusementData.m_MeItemIndex, AmusementData.m_MeInfo.m_RoleId);                
                if (roleID.Count > 0)
                {                    
                    m_RequestCoupleBtn.isEnabled = true;
                    m_RequestCoupleBtnLab.color = m_RequestCoupleBtnCor;
                }
            }
        }
    }

    /// <summary>
    /// Recomputes both device buttons from current data on each arrow click.
    /// </summary>
    void OnClickArrowBtn()
    {
        SetDeviceInviteBtn();
        SetRequestCoupleBtn();
    }

    /// <summary>
    /// Opens the item bag synchronously, passing this window's UIID in both id slots;
    /// OnClickMallBtn does the same for the mall.
    /// </summary>
    void OnClickBagBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_ItemBag, UIID, UIID);
    }

    void OnClickMallBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_Mall, UIID, UIID);
    }

    /// <summary>
    /// Opens the invite panel and fills the list that matches the layout. The room layout lists
    /// room invitees. In the device layout, Common items list all players and Opposite items list
    /// the other sex.
    /// </summary>
    void OnClickInviteBtn()
    {
        m_Invite.gameObject.SetActive(true);
        if (m_CurUIType == UIType.Room)
        {
            m_Invite.InitRoomInviteList();
        }
        else if (m_CurUIType == UIType.Device)
        {
            SceneItem sceneItem = CSceneBehaviour.Current.GetSceneObjByIndex(AmusementData.m_MeItemIndex);
            if (sceneItem != null)
            {
                // On a time-egg device with an existing egg the panel closes again. A missing
                // partner only gets a tip; a present partner is invited straight onto the device.
                // Without an egg, the time-egg invite list is filled.
                if (sceneItem.DeviceID == (int)DeviceIDType.TimeEgg)
                {                    
                    TimeEggInfo curTimeEgg = TimeEggData.GetTimeEggByID(AmusementData.m_SceneId);
                    if (curTimeEgg != null)
                    {
                        PlayerBase playerCouple = AmusementData.GetAmusementPlayerById(curTimeEgg.m_CoupleRoleID);
                        if (playerCouple == null)
                        {
                            m_Invite.gameObject.SetActive(false);
                            string relation = SystemTips.GetTipsContent("TimeEggRelation_Friend");
                            // The relation word defaults to friend and becomes couple only when
                            // the egg's partner is the main player's own couple.
                            if (CoupleData.m_MyCoupleInfo.m_CoupleRoleId == curTimeEgg.m_CoupleRoleID)
                            {
                                relation = SystemTips.GetTipsContent("TimeEggRelation_Couple");
                            }

                            string tipsStr = SystemTips.GetTipsContent("TimeEgg_CoupleNoInRoom", new string[] { string.Empty, relation, curTimeEgg.m_CoupleRoleName });
                            TipsBoxMgr.ShowOKTipsBox(tipsStr, null);
                            return;
                        }
                        else
                        {
                            m_Invite.gameObject.SetActive(false);
                            RequestInviteDevice(curTimeEgg.m_CoupleRoleID);
                            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_InviteOpenEggSuc"), null);
                        }
                    }
                    else
                    {
                        m_Invite.InitDeviceInviteTimeEggList();
                    }                    
                }
                else if (sceneItem.InviteType == (int)Invite_Type.Common)
                {
                    m_Invite.InitDeviceInviteAllList();
                }
                else if (sceneItem.InviteType == (int)Invite_Type.Opposite)
                {
                    m_Invite.InitDeviceInviteDiffSexList();
                }
            }
        }        
    }

    /// <summary>
    /// Uses the first other player found on the main player's item; nothing happens when the main
    /// player is alone there.
    /// </summary>
    void OnClickCoupleBtn()
    {
        List<uint> roleID = AmusementData.GetOtherPlayerOnItem(AmusementData.m_MeItemIndex, AmusementData.m_MeInfo.m_RoleId);
        if (roleID.Count > 0)
        {            
            LoveDance.Client.Network.Amusement.AmusementPlayer player = AmusementData.GetAmusementGuestById(roleID[0]);      
            CoupleApplyData coupleApply = new CoupleApplyData();
            coupleApply.m_RoleId = player.m_RoleId;
            coupleApply.m_RoleName = player.m_RoleName;
            UIMgr.ShowUISync(UIFlag.UI_Couple_Apply, coupleApply);
        }
    }

    /// <summary>
    /// Opens the room info panel and lets it load the current name and password fields.
    /// </summary>
    void OnClickPasswordBtn()
    {
        m_RoomInfo.gameObject.SetActive(true);
        m_RoomInfo.InitChangeInfo();
    }

    /// <summary>
    /// Works only when the main player exists, is standing still and is not on a vehicle. It
    /// requests the pose at m_PoseIndex and then advances the index, wrapping to 0 at the pose
    /// count, so with 3 poses the clicks send poses 0, 1, 2, 0 and so on. The index advances even
    /// when no pose data was found.
    /// </summary>
    void OnClickActionBtn()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && !player.MovementMotor.IsMoving && !VehicleData.IsOnVehicle)
        {
            if (m_PoseIndex >= 0 && m_PoseIndex < AmusementMgr.GetAmusementPoseTotalCount())
            {
                AmusementPoseData poseData = AmusementMgr.GetAmusementPoseByIndex(m_PoseIndex);
                if (poseData != null)
                {
                    AmusementActionParam_Pose param = new AmusementActionParam_Pose();
                    // The cast keeps only the low eight bits, so a pose id reaches the server
                    // unchanged only if it lies in 0 to 255.
                    param.m_PoseAniID = (byte)poseData.m_PoseID;

                    GameMsg_C2S_DoAmusementAction GameMsg_C2S_DoAmusementAction = new GameMsg_C2S_DoAmusementAction()
                    { m_ActionType = param.ActionType, m_Param = param };
                    NetworkMgr.SendMsg(GameMsg_C2S_DoAmusementAction);
                }
            }

            m_PoseIndex++;
            if (m_PoseIndex >= AmusementMgr.GetAmusementPoseTotalCount())
            {
                m_PoseIndex = 0;
            }
        }
    }

    /// <summary>
    /// Rebuilds the guest list and refreshes the count label each time the guest button is clicked.
    /// </summary>
    void OnClickGuestBtn()
    {
        m_GuestList.InitGuestList();
        m_GuestCount.text = AmusementData.m_GuestList.Count.ToString() + "/" + AmusementData.m_RoomCapacity.ToString();
    }

    /// <summary>
    /// Opens the option list beside a guest item, but never for the main player's own entry. Clicks
    /// on objects without AmusementUI_GuestItem are ignored.
    /// </summary>
    void OnClickGuestItem(GameObject go)
    {
        if (go != null)
        {
            AmusementUI_GuestItem guestItem = go.GetComponent<AmusementUI_GuestItem>();
            if (guestItem != null && !CommonLogicData.IsMainPlayer(guestItem.m_GuestId))
            {
                m_OptionList.ShowOptionList(guestItem.transform, guestItem.m_GuestInfo);
            }            
        }
    }

    void OnClickBlocking()
    {
        m_FSM.Fsm.Event("OnClick");
    }

    /// <summary>
    /// Only while the guest blocker is active: sends the FSM its OnClick event and hides the option
    /// list.
    /// </summary>
    void OnBoardToShow()
    {
        if (m_GuestBlock.gameObject.activeSelf)
        {
            m_FSM.Fsm.Event("OnClick");
            m_OptionList.HideObject();
        }
    }

    /// <summary>
    /// Asks for confirmation first. Only the yes answer runs DoLeaveRoom, and a failure comes back
    /// through OnQuitRoomFail.
    /// </summary>
    void OnClickBackBtn()
    {
        string tipstring = SystemTips.GetTipsContent("Room_LeaveRoom");
        TipsBoxMgr.ShowYesNoTipsBox(tipstring, DoLeaveRoom, null);
    }

    void DoLeaveRoom()
    {
        GameMsg_C2S_QuitAmusementRoom msg = new GameMsg_C2S_QuitAmusementRoom();
        // The quit request leaves the destination hall as Unknown.
        msg.m_HallId = RoomQuitToOther.Unknown;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// Sends RequestStopUseAmusementItem to the current scene behaviour's GameObject.
    /// RequireReceiver makes Unity log an error if no component there handles it.
    /// </summary>
    void OnClickStopBtn()
    {
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.gameObject.SendMessage("RequestStopUseAmusementItem", SendMessageOptions.RequireReceiver);
        }
    }

    /// <summary>
    /// Each failure handler casts the message to its fail type and shows the server's error string,
    /// used as a tips key, in an OK box.
    /// </summary>
    void OnQuitRoomFail(GameMsgBase msg)
    {        
        GameMsg_S2C_QuitAmusementRoomFail rcvMsg = (GameMsg_S2C_QuitAmusementRoomFail)msg;
        string tipsStr = SystemTips.GetTipsContent(rcvMsg.m_strError);
        TipsBoxMgr.ShowOKTipsBox(tipsStr, null);
    }

    void OnChangeInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeAmusementRoomInfoFail rcvMsg = (GameMsg_S2C_ChangeAmusementRoomInfoFail)msg;
        string tipsStr = SystemTips.GetTipsContent(rcvMsg.m_strError);
        TipsBoxMgr.ShowOKTipsBox(tipsStr, null);
    }

    void OnKickPlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_KickAmusementPlayerFail rcvMsg = (GameMsg_S2C_KickAmusementPlayerFail)msg;
        string tipsStr = SystemTips.GetTipsContent(rcvMsg.m_strError);
        TipsBoxMgr.ShowOKTipsBox(tipsStr, null);
    }

    void OnChangeHostFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeAmusementRoomHostFail rcvMsg = (GameMsg_S2C_ChangeAmusementRoomHostFail)msg;
        string tipsStr = SystemTips.GetTipsContent(rcvMsg.m_strError);
        TipsBoxMgr.ShowOKTipsBox(tipsStr, null);
    }

    /// <summary>
    /// The success reply carries nothing read here, so a fixed tip is shown.
    /// </summary>
    void OnInvitePlayerSuc(GameMsgBase msg)
    {
        string tipsStr = SystemTips.GetTipsContent("Amusement_InviteSuc");
        TipsBoxMgr.ShowOKTipsBox(tipsStr, null);
    }

    void OnInvitePlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_InviteAmusementPlayerFail rcvMsg = (GameMsg_S2C_InviteAmusementPlayerFail)msg;
        string tipsStr = SystemTips.GetTipsContent(rcvMsg.m_strError);
        TipsBoxMgr.ShowOKTipsBox(tipsStr, null);
    }

    void OnDoActionFail(GameMsgBase msg)
    {
        GameMsg_S2C_DoAmusementActionFail rcvMsg = (GameMsg_S2C_DoAmusementActionFail)msg;
        string tipsStr = SystemTips.GetTipsContent(rcvMsg.m_strError);
        TipsBoxMgr.ShowOKTipsBox(tipsStr, null);
    }

    /// <summary>
    /// Rebuilds the guest list and the count label from AmusementData.
    /// </summary>
    void OnPlayerEnter(GameMsgBase msg)
    {
        m_GuestList.InitGuestList();
        m_GuestCount.text = AmusementData.m_GuestList.Count.ToString() + "/" + AmusementData.m_RoomCapacity.ToString();
    }

    /// <summary>
    /// If the departure makes the main player host, the host controls turn on and a tip is shown.
    /// The guest list, count and both device buttons are then refreshed, because the leaver may
    /// have shared the main player's item.
    /// </summary>
    void OnPlayerQuit(GameMsgBase msg)
    {
        GameMsg_S2C_QuitAmusementPlayer rcvMsg = (GameMsg_S2C_QuitAmusementPlayer)msg;
        if (rcvMsg.m_NewHostId == AmusementData.m_MeInfo.m_RoleId)
        {
            m_RoomBtn.gameObject.SetActive(true);
            m_RoomInviteBtn.isEnabled = true;
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_BeHost"), null);
        }
        m_GuestList.InitGuestList();
        m_GuestCount.text = AmusementData.m_GuestList.Count.ToString() + "/" + AmusementData.m_RoomCapacity.ToString();
        SetDeviceInviteBtn();
        SetRequestCoupleBtn();
    }

    /// <summary>
    /// Reads the new lock state, id and name from AmusementData rather than from the message.
    /// </summary>
    void OnRefreshRoomInfo(GameMsgBase msg)
    {
        if (AmusementData.m_HasPwd)
            m_RoomLock.gameObject.SetActive(true);
        else
            m_RoomLock.gameObject.SetActive(false);

        m_RoomID.text = AmusementData.m_RoomId.ToString("D3");
        m_RoomName.text = AmusementData.m_RoomName.ToString();
    }

    /// <summary>
    /// Gaining host shows the host controls and a tip. Losing it hides the room button, disables
    /// invites and resets the invite label to white.
    /// </summary>
    void OnRefreshRoomHost(GameMsgBase msg)
    {
        if (AmusementData.m_IsHost)
        {
            m_RoomBtn.gameObject.SetActive(true);
            m_RoomInviteBtn.isEnabled = true;
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_BeHost"), null);
        }
        else
        {
            m_RoomBtn.gameObject.SetActive(false);
            m_RoomInviteBtn.isEnabled = false;
            m_RoomInviteBtnLab.color = Color.white;
        }
    }

    /// <summary>
    /// Branches on the action type and casts m_Param to the matching param class; other action
    /// types are ignored.
    /// </summary>
    void OnDoActionSuc(GameMsgBase msg)
    {
        GameMsg_S2C_DoAmusementActionSuc rcvMsg = (GameMsg_S2C_DoAmusementActionSuc)msg;
        if (rcvMsg.m_ActionType == (int)Amusement_ActionType.Action_UseItem)
        {
            AmusementActionParam_UseItem p = (AmusementActionParam_UseItem)rcvMsg.m_Param;
            // Only use events on the main player's own item refresh the buttons and the time-egg
            // flow.
            if (p.m_ItemIndex == AmusementData.m_MeItemIndex)
            {
                SetDeviceInviteBtn();
                SetRequestCoupleBtn();

                // 笑果设备
                bool isInviter = p.m_bIsInviter;
                // p.m_bIsInviter describes p.m_RoleID, so when that is another player the flag is
                // flipped to describe the main player. An inviting partner therefore gives false
                // here.
                if (!CommonLogicData.IsMainPlayer(p.m_RoleID))
                {
                    isInviter = !isInviter;
                }
                SetTimeEgg(isInviter);
            }
        }
        else if (rcvMsg.m_ActionType == (int)Amusement_ActionType.Action_StopUseItem)
        {
            SetDeviceInviteBtn();
            SetRequestCoupleBtn();

            AmusementActionParam_StopUseItem p = (AmusementActionParam_StopUseItem)rcvMsg.m_Param;
            // The device buttons refresh for anyone stopping, but the forbidden flag clears only
            // when the main player is the one who stops.
            if (CommonLogicData.IsMainPlayer(p.m_RoleID))
            {
                 m_ForbiddenInvite = false;
            }
        }
        else if (rcvMsg.m_ActionType == (int)Amusement_ActionType.Action_Response)
        {
            AmusementActionParam_Response p = (AmusementActionParam_Response)rcvMsg.m_Param;
            // A refusal shows the invitee-refused tip; an accepted response changes nothing here.
            if (p.m_Accept == false)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_InviteeDeviceRefuse"), null);
            }
        }
    }

    /// <summary>
    /// Closes the invite panel, hides the open-alone button and then acts only on a time-egg
    /// device. Alone with an egg, the open-alone button is shown; alone without an egg, only the
    /// inviter gets a cost tip. With another player and no egg, the setting window opens; with
    /// another player and an egg, nothing more happens.
    /// </summary>
    void SetTimeEgg(bool isInviter)
    {
        m_Invite.gameObject.SetActive(false);
        m_RequestOpenSelfTimeEggBtn.gameObject.SetActive(false);

        SceneItem sceneItem = CSceneBehaviour.Current.GetSceneObjByIndex(AmusementData.m_MeItemIndex);
        if (sceneItem != null && sceneItem.DeviceID == (int)DeviceIDType.TimeEgg)
        {
            TimeEggInfo curTimeEgg = TimeEggData.GetTimeEggByID(AmusementData.m_SceneId);
            List<uint> roleID = AmusementData.GetOtherPlayerOnItem(sceneItem.ItemIndex, AmusementData.m_MeInfo.m_RoleId);            
            if (roleID.Count == 0)
            {
                if (curTimeEgg != null)
                {
                    m_RequestOpenSelfTimeEggBtn.gameObject.SetActive(true);
                }
                else
                {                    
                    if (isInviter)
                    {                        
                        List<RewardItemElem> costList = TimeEggData.GetCostList();
                        string costItem = string.Empty;
                        string costGap = SystemTips.GetTipsContent("TimeEgg_CostGap");
                        string oneCost = string.Empty;
                        // i counts only the cost entries whose item was found, so separators go
                        // only between listed items. Items A and B with an unknown id between them
                        // give A, gap, B.
                        int i = 0;
                        for (int j = 0; j < costList.Count; j++)
                        {
                            CItemInfo itemInfo = ItemDataMgr.GetByID(costList[j].m_nItemID);
                            if (itemInfo != null)
                            {
                                oneCost = SystemTips.GetTipsContent("TimeEgg_CostItemCount", new string[] { string.Empty, costList[j].m_nCount.ToString(), itemInfo.m_strName });
                                if (i != 0)
                                {
                                    costItem += costGap;
                                }
                                costItem += oneCost;
                                i++;
                            }
                        }

                        // When no cost item resolved, a general time-egg tip replaces the cost
                        // list.
                        if (i > 0)
                        {
                            string costTips = SystemTips.GetTipsContent("TimeEgg_CostItemTips", new string[] { string.Empty, costItem });
                            TipsBoxMgr.ShowOKTipsBox(costTips, null);
                        }
                        else
                        {
                            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_UseTimeEggTips"), null);
                        }
                    }
                }
            }
            else if (curTimeEgg == null)
            {
                EggParam eggData = new EggParam();
                // The partner is the first other player on the item; the name and sex are filled
                // only if that guest is known.
                eggData.m_nRoleID = roleID[0];
                eggData.m_bIsInviter = isInviter;
                AmusementPlayer player = AmusementData.GetAmusementGuestById(eggData.m_nRoleID);
                if (player != null)
                {
                    eggData.m_CoupleName = player.m_RoleName;
                    eggData.m_CoupleSex = (Sex_Type)player.m_RoleSex;
                }
                UIMgr.ShowUISync(UIFlag.UI_TimeEggSetting, eggData);
            }
        }
    }

    /// <summary>
    /// On a time-egg change, closes the invite panel when the main player's item has DeviceID 1;
    /// other events are ignored.
    /// </summary>
    void OnAmusementEvent(GameMsgBase msg)
    {
        GameMsg_S2C_AmusementEventNotic eventMsg = (GameMsg_S2C_AmusementEventNotic)msg;
        if (eventMsg.m_EventID == (int)Amusement_Event.OnTimeEggChange)
        {            
            SceneItem sceneItem = CSceneBehaviour.Current.GetSceneObjByIndex(AmusementData.m_MeItemIndex);
            if (sceneItem != null && sceneItem.DeviceID == 1)
            {
                m_Invite.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reinitialises the time-egg button when it is assigned, then recomputes both device buttons
    /// from the synced data.
    /// </summary>
    void OnSyncRoleTimeEggInfo(GameMsgBase msg)
    {
        if (m_TimeEggCtrl != null)
        {
            m_TimeEggCtrl.Init();
        }
        SetDeviceInviteBtn();
        SetRequestCoupleBtn();
    }

    /// <summary>
    /// Asks for confirmation first; only the yes answer runs OpegEggAloneBk, which sends the
    /// request.
    /// </summary>
    void OnClickOpenEggAloneBtn()
    {
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("TimeEgg_OpenEggAlone"), OpegEggAloneBk, null);
    }

    /// <summary>
    /// Sends an open-time-egg action whose open type is set on the param before it is attached to
    /// the message.
    /// </summary>
    void OpegEggAloneBk()
    {
        GameMsg_C2S_DoAmusementAction msg = new GameMsg_C2S_DoAmusementAction();
        AmusementActionParam_OpenTimeEgg param = new AmusementActionParam_OpenTimeEgg();
        param.m_bOpenType = 2;
        msg.m_ActionType = param.ActionType;
        msg.m_Param = param;
        NetworkMgr.SendMsg(msg);
    }
    
    /// <summary>
    /// Rebuilds the guest list so a renamed player shows the new name.
    /// </summary>
    void OnChangeName(GameMsgBase msg)
    {
        m_GuestList.InitGuestList();
    }

    /// <summary>
    /// Forwards the raw message to GlobalFunc.GetOtherPlayerInfo unchanged.
    /// </summary>
    void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        GlobalFunc.GetOtherPlayerInfo(msg);
    }

    /// <summary>
    /// Queues a carpool invitation only when the main player wears no transform clothing, is on the
    /// Wander item index and is not already on a vehicle. If any one check fails, the invitation is
    /// dropped without a tip.
    /// </summary>
    void OnReceiveCarpoolVehicle(GameMsgBase msg)
    {
        bool isTip = true;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleItem != null && player.RoleItem.HasTransformCloth())
        {
            isTip = false;
        }
        if (AmusementData.m_MeItemIndex != (int)ItemIndex_Type.Wander)
        {
            isTip = false;
        }
        if (VehicleData.IsOnVehicle)
        {
            isTip = false;
        }

        if (isTip)
        {
            LoveDance.Client.Network.Vehicle.GameMsg_S2C_ReceiveCarpoolVehicle rcvMsg = (LoveDance.Client.Network.Vehicle.GameMsg_S2C_ReceiveCarpoolVehicle)msg;
            VehicleInviteInfo inviteInfo = new VehicleInviteInfo();
            inviteInfo.m_nVehicleID = rcvMsg.m_nVehicleID;
            inviteInfo.m_nInviteID = rcvMsg.m_nInviterID;
            inviteInfo.m_strInviteName = rcvMsg.m_strInviterName;
            inviteInfo.m_nSceneID = rcvMsg.m_nSceneID;

            // The invite is queued in MsgBoxData with the inviter's name passed alongside the
            // invite info.
            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_VehicleReceive, inviteInfo, rcvMsg.m_strInviterName);
        }

    }
    /// <summary>
    /// Error type 0 shows nothing. Any other value n shows the tip keyed Vehicle_ReplyCarpoolRes_n,
    /// so 3 looks up Vehicle_ReplyCarpoolRes_3.
    /// </summary>
    void OnReplyCarpoolVehicle(GameMsgBase msg)
    {
        LoveDance.Client.Network.Vehicle.GameMsg_S2C_ReplyCarpoolVehicleRes rcvMsg = (LoveDance.Client.Network.Vehicle.GameMsg_S2C_ReplyCarpoolVehicleRes)msg;
        if (rcvMsg.m_nErrorType != 0)
        {
            string tipsStr = SystemTips.GetTipsContent("Vehicle_ReplyCarpoolRes_" + rcvMsg.m_nErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(tipsStr, null);
        }
    }
}
