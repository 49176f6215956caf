/*
 * Runs the dance group ceremony room window and keeps its buttons, labels and sub-panels in step
 * with the shared DanceGroupCeremonyData state. On show it attaches the chat, message box and
 * photo capture docks, lays out the room through InitRoom, and starts loading the texture that the
 * introduction panel uses. Start registers one handler per server reply or sync message. Most
 * handlers show a tip chosen by error code, or rebuild the guest list, the rookie count label or
 * the buttons through InitCeremonyBtn. The start, quit, apply, kick and cancel-rookie actions
 * first open a yes/no tips box, and only its callback sends the request.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.Chat;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroupCeremony;
using LoveDance.Client.Network.Chat;
using LoveDance.Client.Network.SwitchLine;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;


/// <summary>
/// The scene wires up the serialized references. Apart from m_FlyStateCtrl and m_ChatCtrl, they are
/// used without null checks, so each one must be assigned.
/// </summary>
public class DanceGroup_CeremonyRoomWnd : UIWnd
{
    /// <summary>
    /// RefreshGuestList rebuilds this after every enter, quit, rookie or kick change. InitGuestList
    /// builds it when the guest button is clicked.
    /// </summary>
    [SerializeField]
    DanceGroup_CeremonyGuestList m_GuestList;
    [SerializeField]
    DanceGroup_CeremonyOptionList m_OptionList;
    [SerializeField]
    DacneGroup_CeremonyIntruduction m_Intruduction;
    [SerializeField]
    DanceGroup_CeremonySetRookie m_SetRookie;
    /// <summary>
    /// Receives the "OnClick" FSM event that collapses the guest content.
    /// </summary>
    [SerializeField]
    PlayMakerFSM m_FsmGuestContent;
    /// <summary>
    /// Every camera here is disabled while a photo is captured and enabled again when the capture
    /// ends.
    /// </summary>
    [SerializeField]
    Camera[] m_UICameras;
    /// <summary>
    /// Whether this collider's object is active decides if OnBoardToShow collapses the guest
    /// content.
    /// </summary>
    [SerializeField]
    BoxCollider m_ColliderGuestBlock;

    [SerializeField]
    GameObject m_GoCeremonyCD;
    [SerializeField]
    GameObject m_GoGuestArrow;

    [SerializeField]
    UIImageButton m_BtnStartCeremony;
    [SerializeField]
    UIImageButton m_BtnApplyCeremony;
    [SerializeField]
    UIImageButton m_BtnInviteCeremony;
    [SerializeField]
    UIImageButton m_BtnIntruduce;
    [SerializeField]
    UIImageButton m_BtnGuest;

    [SerializeField]
    UILabel m_LabelCeremonyName;
    [SerializeField]
    UILabel m_LabelCeremonyCD;
    [SerializeField]
    UILabel m_LabelCeremonyTips;
    [SerializeField]
    UILabel m_LabelCurrentLine;
    [SerializeField]
    UILabel m_LabelGuestCount;

    [SerializeField]
    ChatUI_HSCtrl m_ChatCtrl;
    [SerializeField]
    Glob_FlyStateControl m_FlyStateCtrl;
    [SerializeField]
    Vehicle_StateControl m_VehicleControl;
    [SerializeField]
    Transform m_TransMsgBoxDock;
    [SerializeField]
    Transform m_TransPhotoDock;

    /// <summary>
    /// Set once the countdown reaches zero so that Update stops reformatting the label.
    /// InitCeremonyBtn clears it again whenever the state is 1.
    /// </summary>
    bool m_bTimeUp = false;
    /// <summary>
    /// One key is used to load, check and release the texture, and it is also passed to the
    /// introduction panel, so all these uses stay consistent only through this single field.
    /// </summary>
    string m_strTexName = "wt_jsx";

    

    public override void OnShowWnd(WndData wndData)
    {
        ShowScreenChatWindow();
        // The message box and photo capture are docked on show and undocked in OnHideWnd, so the
        // two calls must stay paired.
        MsgBoxUI_BoxCtrl.AttachMsgBox(m_TransMsgBoxDock);
        PhotoCaptureControl.AttachPhotoCapture(m_TransPhotoDock, false, OnStartPhotoCallback, OnEndPhotoCallback, ShareUIFlag.None);

        InitRoom();

        // The coroutine is stopped by name first, so showing the window again restarts the load
        // instead of running two loads of the same texture.
        StopCoroutine("PrepareTexture");
        StartCoroutine("PrepareTexture");

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        MsgBoxUI_BoxCtrl.DettachMsgBox();
        PhotoCaptureControl.DettachPhotoCapture();

        // The pending load is stopped before the texture is released, so a load still in progress
        // is not left running after the release.
        StopCoroutine("PrepareTexture");
        UIWndLoader.ReleaseTexture(m_strTexName);

        base.OnHideWnd();
    }

    #region“设置/取消”菊花

    /// <summary>
    /// The rookie panel opens only while there are fewer than 8 rookies. At 8 or more a max-rookie
    /// tip is shown instead. This is the same 8 the guest count label shows as its denominator.
    /// </summary>
    public void RequestSetPlayerRookie(uint roleID, string roleName)
    {
        if (DanceGroupCeremonyData.RookieCount < 8)
        {
            m_SetRookie.gameObject.SetActive(true);
            m_SetRookie.InitSetRookie(roleID, roleName);
        }
        else
        {
            string content = SystemTips.GetTipsContent("Ceremony_MaxRookie");
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }

    /// <summary>
    /// A role ID of 0 is ignored. The ID goes into the tips box as its callback argument and comes
    /// back to DoCancelPlayerRookie as an object.
    /// </summary>
    public void RequestCancelPlayerRookie(uint roleID, string roleName)
    {
        if (roleID != 0)
        {
            string content = SystemTips.GetTipsContent("Ceremony_CancelRookie", string.Empty, roleName);
            TipsBoxMgr.ShowYesNoTipsBox(content, DoCancelPlayerRookie, roleID);
        }
    }

    #endregion


    #region“踢人”

    public void RequestKickPlayer(uint roleID, string roleName)
    {
        if (roleID != 0)
        {
            string content = SystemTips.GetTipsContent("Ceremony_KickPlayer", string.Empty, roleName);
            TipsBoxMgr.ShowYesNoTipsBox(content, DoKickPlayer, roleID);
        }
    }

    /// <summary>
    /// The unboxing cast only works if the tips box returns the boxed uint it was given; any other
    /// type throws InvalidCastException. The 0 check is repeated here before anything is sent.
    /// </summary>
    void DoCancelPlayerRookie(object roleID)
    {
        uint id = (uint)roleID;
        if (id != 0)
        {
            GameMsg_C2S_CancelCeremonyRookie msg = new GameMsg_C2S_CancelCeremonyRookie();
            msg.m_nRoleId = id;
            NetworkMgr.SendMsg(msg);
        }
    }

    /// <summary>
    /// Works like DoCancelPlayerRookie: it unboxes the uint passed through the yes/no box and sends
    /// the kick only for a non-zero ID.
    /// </summary>
    void DoKickPlayer(object roleID)
    {
        uint id = (uint)roleID;
        if (id != 0)
        {
            GameMsg_C2S_KickCeremonyPlayer msg = new GameMsg_C2S_KickCeremonyPlayer();
            msg.m_nRoleId = id;
            NetworkMgr.SendMsg(msg);
        }
    }

    #endregion

    /// <summary>
    /// Sends the refresh and puts up the wait control until MSG_S2C_RefreshCeremonyRes arrives,
    /// which OnRefreshCeremonyRes then handles.
    /// </summary>
    void RequestRefreshCeremony()
    {
        GameMsg_C2S_RequestRefreshCeremony msg = new GameMsg_C2S_RequestRefreshCeremony();
        NetworkMgr.SendMsg(msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RefreshCeremonyRes);
    }

    /// <summary>
    /// Start runs once, when the component is first enabled and before its first Update, so the
    /// handlers are registered a single time for the life of this component rather than on every
    /// OnShowWnd.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RequestApplyCeremonyRes, OnGetApplyCeremonyRes);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_SyncCeremonyState, OnSyncCeremonyState);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RefreshCeremonyRes, OnRefreshCeremonyRes);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_StartCeremonyRes, OnGetStartCeremonyRes);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_QuitCeremonyRes, OnQuitCeremonyRes);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_OtherPlayerEnterCeremony, OnOtherPlayerEnterCeremony);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_OtherPlayerQuitCeremony, OnOtherPlayerQuitCeremony);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_SetCeremonyRookieRes, OnSetCeremonyRookieRes);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_CancelCeremonyRookieRes, OnCancelCeremonyRookieRes);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_SyncCeremonyRookie, OnSyncCeremonyRookie);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_KickCeremonyPlayerRes, OnKickCeremonyPlayerRes);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_SaveCeremonyIntruductionRes, OnSaveIntruductionRes);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_OtherPlayerInfo, OnGetOtherPlayerInfo);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_UpdateDanceGroupMember, OnUpdateDanceGroupMember);
    }
    /// <summary>
    /// 请求举办舞会回包
    /// </summary>
    void OnGetApplyCeremonyRes(GameMsgBase msg)
    {
        // The error code is appended to the tip key. For example, error 3 looks up
        // "Ceremony_ApplyRes_3". Code 0 shows nothing.
        GameMsg_S2C_RequestApplyCeremonyRes response = (GameMsg_S2C_RequestApplyCeremonyRes)msg;
        if (response.m_nErrorType != 0)
        {
            string content = SystemTips.GetTipsContent("Ceremony_ApplyRes_" + response.m_nErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }

    /// <summary>
    /// 同步舞团舞会状态
    /// </summary>
    void OnSyncCeremonyState(GameMsgBase msg)
    {
        // The buttons are recomputed first, whatever happens next. Then, when the group's ceremony
        // state is 1, the room is refreshed if the player is on the ceremony's line, and otherwise
        // the player is offered a line switch.
        InitCeremonyBtn();
        if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == 1)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleAttr != null)
            {
                if (DanceGroupCeremonyData.m_nMyGroupCeremonyLineID == player.RoleAttr.CurLineID)
                {
                    RequestRefreshCeremony();
                }
                else
                {
                    string content = string.Empty;
                    string title = SystemTips.GetTipsContent("Ceremony_MsgBoxGo");
                    content = SystemTips.GetTipsContent("Ceremony_MsgBoxTipsOtherLine", string.Empty, DanceGroupCeremonyData.m_strMyGroupCeremonyLineName);
                    // Choosing yes runs DoSwitchLine, which sends the player to
                    // m_nMyGroupCeremonyLineID.
                    TipsBoxMgr.ShowYesNoTipsBox(content, title, DoSwitchLine);
                }
            }
        }
    }

    void DoSwitchLine()
    {
        GameMsg_C2S_SwitchLine msg = new GameMsg_C2S_SwitchLine();
        msg.m_LineId = DanceGroupCeremonyData.m_nMyGroupCeremonyLineID;
        NetworkMgr.SendMsg(msg);
        // Both the switch-line reply and the create-role-success message type are handed to the
        // wait control.
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SwitchLineRes, GameMsgType.MSG_S2C_CreateRoleSuc);
    }

    /// <summary>
    /// 刷新舞会回包
    /// </summary>
    void OnRefreshCeremonyRes(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshCeremonyRes response = (GameMsg_S2C_RefreshCeremonyRes)msg;
        // A tip is shown for every result, including success, which uses the key
        // "Ceremony_RefreshRes_0".
        string content = SystemTips.GetTipsContent("Ceremony_RefreshRes_" + response.m_nErrorType.ToString());
        TipsBoxMgr.ShowOKTipsBox(content);
        if (response.m_nErrorType == 0)
        {
            InitCeremonyBtn();
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                // DontRequireReceiver means no error is raised when no component on the player
                // defines RequestSyncMoveInfo.
                player.SendMessage("RequestSyncMoveInfo", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// 开始舞会回包
    /// </summary>
    void OnGetStartCeremonyRes(GameMsgBase msg)
    {
        GameMsg_S2C_StartCeremonyRes response = (GameMsg_S2C_StartCeremonyRes)msg;
        if (response.m_nErrorType != 0)
        {
            string content = SystemTips.GetTipsContent("Ceremony_StartRes_" + response.m_nErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }

    /// <summary>
    /// 退出舞会回包
    /// </summary>
    void OnQuitCeremonyRes(GameMsgBase msg)
    {
        GameMsg_S2C_QuitCeremonyRes response = (GameMsg_S2C_QuitCeremonyRes)msg;
        if (response.m_nErrorType != 0)
        {
            string content = SystemTips.GetTipsContent("Ceremony_QuitRes_" + response.m_nErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }

    /// <summary>
    /// 有玩家进入舞会
    /// </summary>
    void OnOtherPlayerEnterCeremony(GameMsgBase msg)
    {
        m_GuestList.RefreshGuestList();
        // The label is RookieCount over a fixed 8. For example, 3 rookies read "3/8".
        m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
    }

    /// <summary>
    /// 有玩家离开舞会
    /// </summary>
    void OnOtherPlayerQuitCeremony(GameMsgBase msg)
    {
        m_GuestList.RefreshGuestList();
        m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
    }

    /// <summary>
    /// “设置/取消”菊花回包
    /// </summary>
    void OnSetCeremonyRookieRes(GameMsgBase msg)
    {
        // A tip is shown for every result. On code 0 the rookie panel closes and the list and
        // label are rebuilt.
        GameMsg_S2C_SetCeremonyRookieRes response = (GameMsg_S2C_SetCeremonyRookieRes)msg;
        string content = SystemTips.GetTipsContent("Ceremony_SetRookieRes_" + response.m_nErrorType.ToString());
        TipsBoxMgr.ShowOKTipsBox(content);
        if (response.m_nErrorType == 0)
        {
            m_SetRookie.gameObject.SetActive(false);
            m_GuestList.RefreshGuestList();
            m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
        }
    }

    void OnCancelCeremonyRookieRes(GameMsgBase msg)
    {
        GameMsg_S2C_CancelCeremonyRookieRes response = (GameMsg_S2C_CancelCeremonyRookieRes)msg;
        string content = SystemTips.GetTipsContent("Ceremony_CancelRookieRes_" + response.m_nErrorType.ToString());
        TipsBoxMgr.ShowOKTipsBox(content);
        if (response.m_nErrorType == 0)
        {
            m_GuestList.RefreshGuestList();
            m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
        }
    }

    /// <summary>
    /// 同步某个在舞会里的玩家设置/取消菊花回包
    /// </summary>
    void OnSyncCeremonyRookie(GameMsgBase msg)
    {
        GameMsg_S2C_SyncCeremonyRookie response = (GameMsg_S2C_SyncCeremonyRookie)msg;
        // Only a rookie flag set on the main player's own role ID triggers the prompt. Its yes
        // button opens the introduction panel. The buttons, list and label are refreshed for every
        // sync, whoever it concerns.
        if (response.m_bIsRookie)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleAttr != null)
            {
                if (response.m_nRoleId == player.RoleAttr.RoleID)
                {
                    string content = SystemTips.GetTipsContent("Ceremony_SetAsRookie");
                    TipsBoxMgr.ShowYesNoTipsBox(content, OnClickIntruduceBtn);
                }
            }
        }
        InitCeremonyBtn();
        m_GuestList.RefreshGuestList();
        m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
    }

    void OnKickCeremonyPlayerRes(GameMsgBase msg)
    {
        GameMsg_S2C_KickCeremonyPlayerRes response = (GameMsg_S2C_KickCeremonyPlayerRes)msg;
        // A successful kick shows no tip and only rebuilds the list. A failure only shows the tip
        // for its error code.
        if (response.m_nErrorType == 0)
        {
            m_GuestList.RefreshGuestList();
            m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
        }
        else
        {
            string content = SystemTips.GetTipsContent("Ceremony_KickRes_" + response.m_nErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }

    /// <summary>
    /// 保存自我介绍
    /// </summary>
    void OnSaveIntruductionRes(GameMsgBase msg)
    {
        GameMsg_S2C_SaveCeremonyIntruductionRes response = (GameMsg_S2C_SaveCeremonyIntruductionRes)msg;
        string content = SystemTips.GetTipsContent("Ceremony_IntruductionRes_" + response.m_nErrorType.ToString());
        TipsBoxMgr.ShowOKTipsBox(content);
        if (response.m_nErrorType == 0)
        {
            // The introduction panel closes only on success, so after a failure the player can
            // still edit and save again.
            m_Intruduction.HideIntruduction();
        }
    }

    /// <summary>
    /// 获得其他玩家信息
    /// </summary>
    void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        GlobalFunc.GetOtherPlayerInfo(msg);
    }

    /// <summary>
    /// 舞团成员状态变化
    /// </summary>
    void OnUpdateDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupMember response = (GameMsg_S2C_UpdateDanceGroupMember)msg;
        // InitCeremonyBtn reads MyDanceGroupData.m_MyPosition, so the buttons are recomputed only
        // when the changed member record belongs to the main player.
        if (response.m_MemberInfo != null && CommonLogicData.IsMainPlayer(response.m_MemberInfo.m_nRoleId))
        {
            InitCeremonyBtn();
        }
    }

    void Update()
    {
        // The countdown is drawn only while room info exists, the CD is not negative and the
        // time-up flag is clear. Once SetRemaindTime sets m_bTimeUp, this stops until
        // InitCeremonyBtn clears it.
        if (DanceGroupCeremonyData.m_CeremonyRoomInfo != null && DanceGroupCeremonyData.m_CeremonyRoomInfo.m_nCeremontyCD >= 0 && m_bTimeUp == false)
        {
            SetRemaindTime(DanceGroupCeremonyData.m_CeremonyRoomInfo.m_nCeremontyCD);
        }
    }

    /// <summary>
    /// Closes the sub-panels left open from a previous showing, shows the main player's current
    /// line name or an empty string, then lays out the buttons.
    /// </summary>
    void InitRoom()
    {
        m_SetRookie.gameObject.SetActive(false);
        m_Intruduction.HideIntruduction();
        m_OptionList.HideObject();
        if (m_FlyStateCtrl != null)
            m_FlyStateCtrl.AttachFlyState();

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr != null)
        {
            m_LabelCurrentLine.text = player.RoleAttr.CurLineName;
        }
        else
        {
            m_LabelCurrentLine.text = string.Empty;
        }

        InitCeremonyBtn();
    }

    /// <summary>
    /// Branches on CurCeremonyState. Values 0 and 2 give the apply layout, and 1 gives the
    /// in-progress layout. Any other value updates only the guest count label and leaves every
    /// button as it was.
    /// </summary>
    void InitCeremonyBtn()
    {
        m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";

        if (DanceGroupCeremonyData.CurCeremonyState == 0 || DanceGroupCeremonyData.CurCeremonyState == 2)
        {
            m_VehicleControl.gameObject.SetActive(false);

            m_GoCeremonyCD.SetActive(false);
            m_GoGuestArrow.SetActive(false);

            m_BtnGuest.isEnabled = false;
            m_BtnStartCeremony.isEnabled = false;
            m_BtnIntruduce.gameObject.SetActive(false);
            m_BtnInviteCeremony.gameObject.SetActive(false);
            m_BtnApplyCeremony.gameObject.SetActive(true);
            // In the apply layout, group state 0 enables applying only for positions 4 and 3, and
            // state 2 disables it. Any other value keeps the button's previous enabled flag and
            // shows the not-same-line tip.
            if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == 0)
            {
                if (MyDanceGroupData.m_MyPosition == 4 || MyDanceGroupData.m_MyPosition == 3)
                {
                    m_BtnApplyCeremony.isEnabled = true;
                }
                else
                {
                    m_BtnApplyCeremony.isEnabled = false;
                }

                m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_NoArrangement");
            }
            else if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == 2)
            {
                m_BtnApplyCeremony.isEnabled = false;
                m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_AlreadyStrat");
            }
            else
            {
                m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_NotSameLine");
            }
        }
        else if (DanceGroupCeremonyData.CurCeremonyState == 1)
        {
            // The vehicle control is shown only while the Vehicle function switch is on, and
            // CheckVehicleState runs just after it is activated.
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Vehicle))
            {
                m_VehicleControl.gameObject.SetActive(true);
                m_VehicleControl.CheckVehicleState();
            }
            else
                m_VehicleControl.gameObject.SetActive(false);

            if (DanceGroupCeremonyData.RookieCount > 0)
            {
                m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_RookiePrepare");
            }
            else
            {
                m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_NoRookie");
            }
            m_BtnApplyCeremony.gameObject.SetActive(false);

            m_GoCeremonyCD.SetActive(true);
            // Clearing the flag here lets the countdown in Update resume whenever the room enters
            // state 1 again.
            m_bTimeUp = false;
            m_GoGuestArrow.SetActive(true);
            m_BtnGuest.isEnabled = true;

            // If m_MeInfo is null, the start, invite and introduction buttons keep their previous
            // state. Player type 1 gets start and invite, type 2 gets an enabled introduction
            // button, and any other type sees that button disabled.
            if (DanceGroupCeremonyData.m_MeInfo != null)
            {
                if (DanceGroupCeremonyData.m_MeInfo.m_nPlayerType == 1)
                {
                    m_BtnStartCeremony.isEnabled = true;
                    m_BtnIntruduce.gameObject.SetActive(false);
                    m_BtnInviteCeremony.gameObject.SetActive(true);
                }
                else if (DanceGroupCeremonyData.m_MeInfo.m_nPlayerType == 2)
                {
                    m_BtnStartCeremony.isEnabled = false;
                    m_BtnInviteCeremony.gameObject.SetActive(false);
                    m_BtnIntruduce.gameObject.SetActive(true);
                    m_BtnIntruduce.isEnabled = true;
                }
                else
                {
                    m_BtnStartCeremony.isEnabled = false;
                    m_BtnInviteCeremony.gameObject.SetActive(false);
                    m_BtnIntruduce.gameObject.SetActive(true);
                    m_BtnIntruduce.isEnabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Formats whole seconds as HH:MM:SS. For example, 3725 gives hour 3725/3600=1, minutes
    /// (3725%3600=125)/60=2 and seconds 5, so it shows "01:02:05". Hours are taken modulo 86400, so
    /// 90000 seconds shows "01:00:00". Fractions of a second are truncated.
    /// </summary>
    void SetRemaindTime(float times)
    {
        int hour, minutes, seconds;

        if (times > 0)
        {
            hour = (int)(times % 86400) / 3600;
            minutes = (int)(times % 3600) / 60;
            seconds = (int)(times) % 60;

            m_LabelCeremonyCD.text = hour.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2");
        }
        else
        {
            // At zero or below, the label is pinned to "00:00:00" and m_bTimeUp stops Update from
            // calling this again.
            m_bTimeUp = true;
            m_LabelCeremonyCD.text = "00:00:00";
        }
    }

    IEnumerator PrepareTexture()
    {
        // The loader's enumerator is advanced by hand, one MoveNext per frame. Afterwards the
        // texture is looked up, and a missing texture is only logged, not retried.
        IEnumerator itor = UIWndLoader.LoadTexture(m_strTexName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        Texture tempTex = UIWndLoader.GetTexture(m_strTexName);
        if (tempTex == null)
        {
            Debug.LogError("Load Texture Fail. Texture Name : " + m_strTexName);
        }
    }

    void ShowScreenChatWindow()
    {
        if (m_ChatCtrl != null)
        {
            // Both the small chat window and the horn chat window lists are rebuilt so the window
            // shows the current chat records.
            m_ChatCtrl.smallChatRecord.RefreshSmallWindowList();
            m_ChatCtrl.hornChatRecord.RefreshHornWindowList();
        }
    }

    void OnStartPhotoCallback()
    {
        // The capture start and end callbacks are exact mirrors: scrolling text, UI cameras and
        // the face camera are hidden here and restored in OnEndPhotoCallback.
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);
        for (int i = 0; i < m_UICameras.Length; ++i)
            m_UICameras[i].enabled = false;

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
            player.HideUIFaceCamera();
    }

    void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);
        for (int i = 0; i < m_UICameras.Length; ++i)
            m_UICameras[i].enabled = true;

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
            player.ShowUIFaceCamera();
    }

    #region 客户点击空白处收回列表
    void OnClickBlocking()
    {
        // Sends the guest content FSM the same "OnClick" event that OnBoardToShow uses to collapse
        // it.
        m_FsmGuestContent.Fsm.Event("OnClick");
    }

    void OnBoardToShow()
    {
        // This acts only while the blocking collider's object is active. It collapses the guest
        // content and also hides any open option list.
        if (m_ColliderGuestBlock.gameObject.activeSelf == true)
        {
            m_FsmGuestContent.Fsm.Event("OnClick");
            m_OptionList.HideObject();
        }
    }
    #endregion

    void OnClickBackBtn()
    {
        string tips = SystemTips.GetTipsContent("Ceremony_LeaveRoom");
        TipsBoxMgr.ShowYesNoTipsBox(tips, DoQuitCeremony);
    }

    void DoQuitCeremony()
    {
        // A fake room is left locally by a coroutine started on MainCoroutine, and no request is
        // sent. Otherwise the quit request goes to the server, and OnQuitCeremonyRes shows a tip
        // only when an error comes back.
        if (DanceGroupCeremonyData.IsFakeRoom)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.QuitCeremonyRoom(0, 0, ECeremonyRoomQuitTo.QuitTo_World));
        }
        else
        {
            GameMsg_C2S_RequestQuitCeremony msg = new GameMsg_C2S_RequestQuitCeremony();
            NetworkMgr.SendMsg(msg);
        }
    }

    void OnClickStartBtn()
    {
        string content = SystemTips.GetTipsContent("Ceremony_StartCeremony");
        TipsBoxMgr.ShowYesNoTipsBox(content, DoStartCeremony);
    }

    /// <summary>
    /// The request is sent once the confirmation from OnClickStartBtn is accepted.
    /// OnGetStartCeremonyRes reports only failures.
    /// </summary>
    void DoStartCeremony()
    {
        GameMsg_C2S_RequestStartCeremony msg = new GameMsg_C2S_RequestStartCeremony();
        NetworkMgr.SendMsg(msg);
    }

    void OnClickApplyBtn()
    {
        if (MyDanceGroupData.m_MyGroupInfo != null)
        {
            string content = string.Empty;
            // Applying is free while the group has used fewer ceremonies than the free count. For
            // example, a free count of 2 with 1 used gives the free prompt. Otherwise the price
            // and currency name are shown and CheckMoney runs on yes.
            if (DanceGroupCeremonyData.m_nFreeCeremonyCount > MyDanceGroupData.m_MyGroupInfo.m_nCeremonyCount)
            {
                content = SystemTips.GetTipsContent("Ceremony_FreeApply");
                TipsBoxMgr.ShowYesNoTipsBox(content, DoApplyCeremony);
            }
            else
            {
                string tempTip = string.Empty;
                // The currency name is picked by money type 1, 3 or 2. For any other type it stays
                // empty.
                if (DanceGroupCeremonyData.m_nCeremonyMoneyType == 1)
                {
                    tempTip = SystemTips.GetTipsContent("Goods_Mcoin");
                }
                else if (DanceGroupCeremonyData.m_nCeremonyMoneyType == 3)
                {
                    tempTip = SystemTips.GetTipsContent("Goods_MbindCoin");
                }
                else if (DanceGroupCeremonyData.m_nCeremonyMoneyType == 2)
                {
                    tempTip = SystemTips.GetTipsContent("Goods_Gold");
                }
                content = SystemTips.GetTipsContent("Ceremony_MoneyApply", string.Empty, DanceGroupCeremonyData.m_nCeremonyMoneyCount.ToString(), tempTip);
                TipsBoxMgr.ShowYesNoTipsBox(content, CheckMoney);
            }
        }
    }

    void CheckMoney()
    {
        // The balance stays 0 if the player or its RoleAttr is missing or the money type is not 1,
        // 2 or 3. In that case only a price of 0 applies directly.
        uint money = 0;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr != null)
        {
            if (DanceGroupCeremonyData.m_nCeremonyMoneyType == 1)
            {
                money = player.RoleAttr.Pt;
            }
            else if (DanceGroupCeremonyData.m_nCeremonyMoneyType == 3)
            {
                money = player.RoleAttr.PtBind;
            }
            else if (DanceGroupCeremonyData.m_nCeremonyMoneyType == 2)
            {
                money = player.RoleAttr.Money;
            }
        }

        uint price = DanceGroupCeremonyData.m_nCeremonyMoneyCount;

        if (money >= price)
        {
            DoApplyCeremony();
        }
        else
        {
            string content = string.Empty;
            // The subtraction happens only in this branch, where money is below price, so it
            // cannot wrap. For example, a price of 500 with 120 held gives a shortfall of 380.
            uint dif = price - money;
            // Type 1 goes to the recharge prompt. Types 3 and 2 show the shortfall, and choosing
            // yes still sends the apply request.
            if (DanceGroupCeremonyData.m_nCeremonyMoneyType == 1)
            {
                RequestRecharge();
            }
            else if (DanceGroupCeremonyData.m_nCeremonyMoneyType == 3)
            {
                content = SystemTips.GetTipsContent("Ceremony_NotEnoughMBbind", string.Empty, dif.ToString());
                TipsBoxMgr.ShowYesNoTipsBox(content, DoApplyCeremony);
            }
            else if (DanceGroupCeremonyData.m_nCeremonyMoneyType == 2)
            {
                content = SystemTips.GetTipsContent("Ceremony_NotEnoughGlodCoin", string.Empty, dif.ToString());
                TipsBoxMgr.ShowYesNoTipsBox(content, DoApplyCeremony);
            }
        }
    }

    void RequestRecharge()
    {
        string tips = string.Empty;
        // The recharge button is offered only when the Recharge function switch is on. Otherwise a
        // plain not-enough-money tip is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge))
        {
            tips = SystemTips.GetTipsContent("Ceremony_NotEnoughMB");
            string sencond = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(tips, sencond, DoRecharge);
        }
        else
        {
            tips = SystemTips.GetTipsContent("Ceremony_NotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

    void DoApplyCeremony()
    {
        GameMsg_C2S_RequestApplyCeremony msg = new GameMsg_C2S_RequestApplyCeremony();
        NetworkMgr.SendMsg(msg);
    }

    void OnClickInviteBtn()
    {
        // Without a main player the message goes out with role ID 0 and an empty line name.
        uint curRoleID = 0;
        string curLineName = string.Empty;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr != null)
        {
            curRoleID = player.RoleAttr.RoleID;
            curLineName = player.RoleAttr.CurLineName;
        }
        string chatContent = SystemTips.GetTipsContent("Ceremony_Invite", string.Empty, curLineName);
        GameMsg_C2S_Chat msg = new GameMsg_C2S_Chat();
        // The invite text is built from a tip template with the current line name inserted. It is
        // sent on the team chat type with the dance group content type.
        msg.SetInfo(ref msg, curRoleID, 0, (int)ChatContentType.ChatContentType_DanceGroup, (int)ChatTypeData.CHAT_TYPE_TEAM, chatContent, false, 0);
        NetworkMgr.SendMsg(msg);
    }

    void OnClickIntruduceBtn()
    {
        // The panel is activated before InitIntruduction runs and receives the texture name that
        // PrepareTexture loads.
        m_Intruduction.gameObject.SetActive(true);
        m_Intruduction.InitIntruduction(m_strTexName);
    }

    void OnClickRecordBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_DanceGroupCeremonyRecord, null);
    }

    void OnClickMalltBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_Mall, UIID, UIID);
    }

    void OnClickGuestBtn()
    {
        // Clicking the guest button rebuilds the list from scratch with InitGuestList rather than
        // RefreshGuestList.
        m_GuestList.InitGuestList();
        m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
    }

    void OnClickGuest(GameObject go)
    {
        if (go != null)
        {
            DanceGroup_CeremonyGuestItem guestItem = go.GetComponent<DanceGroup_CeremonyGuestItem>();
            // Clicks on the main player's own entry are ignored, so the option list only ever
            // opens for other guests.
            if (guestItem != null && !CommonLogicData.IsMainPlayer(guestItem.PlayerID))
            {
                m_OptionList.ShowOptionList(guestItem.transform, guestItem.PlayerInfo);
            }
        }
    }
}
