/*
 * Drives the wedding room screen. On show it attaches the shared message box, media and photo
 * widgets and fills the room info from MyWeddingRoomData; on hide it detaches them. Button
 * handlers send client requests through NetworkMgr, several of them behind a yes/no tips box.
 * Handlers registered in Start react to server replies by refreshing the room info, guest list and
 * guest count, or by showing an error tip. The countdown label is rewritten every frame until it
 * reaches zero, and other code reaches the live instance through a static property.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Network.Wedding;
using LoveDance.Client.Network.Vehicle;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;

public class WeddingRoomUI_Control : UIWnd
{
    /// <summary>
    /// Holds the instance between OnAwake and OnDestroyWnd; reads outside that window return null.
    /// </summary>
    private static WeddingRoomUI_Control s_WeddingRoomControl = null;
    public static WeddingRoomUI_Control weddingroomcontrol
    {
        get { return s_WeddingRoomControl; }
    }

    public override void OnAwake()
    {
        s_WeddingRoomControl = this;
    }

    public override void OnDestroyWnd()
    {
        s_WeddingRoomControl = null;
    }

	[SerializeField]
	private WeddingRoomUI_ChangePwd m_ChangePwd;

	[SerializeField]
	private WeddingRoomUI_GuestList m_GuestList;
	[SerializeField]
	private WeddingRoomUI_OptionList m_OptionList;

	[SerializeField]
	private PlayMakerFSM m_FSM;
	[SerializeField]
	private BoxCollider m_GuestBlock;

	[SerializeField]
	private UIImageButton m_StartWedding;
	[SerializeField]
	private GameObject m_StartWedding_hui;
	[SerializeField]
    private UIImageButton m_ReviewWedding;
	[SerializeField]
	private UIImageButton m_ChangeBtn;
	[SerializeField]
	private UISprite m_RoomLock;
	[SerializeField]
	private UILabel m_RoomId;
	[SerializeField]
	private UILabel m_RoomName;
	[SerializeField]
	private UILabel m_Time;
	[SerializeField]
	private UILabel m_GuestCount;
	[SerializeField]
	private UILabel m_CurrentLine;
	
	[SerializeField]
	private ChatUI_HSCtrl chatUI_HSCtrl;
	[SerializeField]
    private Transform m_MsgBoxDock = null;
	[SerializeField]
    private Transform m_MediaPlayerDock = null;
	[SerializeField]
    private Transform m_PhotoCaptureDock = null;
	[SerializeField]
	private Glob_FlyStateControl m_FlyStateCtrl = null;

	[SerializeField]
	private GameObject m_BtnLookEnvelope;
	[SerializeField]
	private GameObject m_BtnSendEnvelope;
	[SerializeField]
	private WeddingRoomUI_WeddingGiftList m_RedEnvelopeInfoUI;

	[SerializeField]
	private Vehicle_StateControl m_VehicleControl;
	[SerializeField]
	private GameObject m_GoOffVehicleUI;

    /// <summary>
    /// Child panels are hidden and m_TimeUp is cleared on every show, so the countdown resumes even
    /// if the window was last hidden at zero. The vehicle control is shown and checked only when
    /// the vehicle function switch is on. The base call comes last.
    /// </summary>
    public override void OnShowWnd( WndData wndData )
    {
        ShowScreenChatWindow();
        MsgBoxUI_BoxCtrl.AttachMsgBox( m_MsgBoxDock );
        MediaPlayerControl.AttachMedia( m_MediaPlayerDock );
		PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock, false);
		PhotoCaptureControl.ChangeScale( 0.85f );
		m_ChangePwd.gameObject.SetActive( false );
		m_RedEnvelopeInfoUI.gameObject.SetActive( false );
		m_OptionList.HideObject();
		ShowRoomInfo();
		m_TimeUp = false;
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

		
        base.OnShowWnd( wndData );
    }

    /// <summary>
    /// Resets the photo capture scale to 1 before detaching, undoing the 0.85 set in OnShowWnd.
    /// </summary>
    public override void OnHideWnd()
    {
        MsgBoxUI_BoxCtrl.DettachMsgBox();
        MediaPlayerControl.DettachMedia();
        PhotoCaptureControl.ChangeScale( 1 );
        PhotoCaptureControl.DettachPhotoCapture();
        base.OnHideWnd();
    }


    /// <summary>
    /// The lock icon is updated only when the success reply reaches OnChangePwdSuc.
    /// </summary>
    public void RequestChangePwd( string pwd )
	{
		GameMsg_C2S_ChangeWeddingRoomPwd msg = new GameMsg_C2S_ChangeWeddingRoomPwd();
		msg.m_NewPwd = pwd;
		NetworkMgr.SendMsg(msg);
	}

	/// <summary>
	/// Replies arrive at OnSetPlayerType or OnSetPlayerTypeFail.
	/// </summary>
	public void RequestSetPalyerType( uint roleId, byte type )
	{
		GameMsg_C2S_SetWeddingPlayerType msg = new GameMsg_C2S_SetWeddingPlayerType();
		msg.m_RoleId = roleId;
		msg.m_PlayerType = type;
		NetworkMgr.SendMsg(msg);
	}

	/// <summary>
	/// On success OnKickPlayerSuc refreshes the guest list and count; on failure the server's error
	/// tip is shown.
	/// </summary>
	public void RequestKickOutPlayer( uint roleId )
	{
		GameMsg_C2S_KickWeddingPlayer msg = new GameMsg_C2S_KickWeddingPlayer();
		msg.m_RoleId = roleId;
		NetworkMgr.SendMsg(msg);
	}

	
	/// <summary>
	/// While on a vehicle the message box is detached and m_GoOffVehicleUI is hidden. Otherwise the
	/// box is re-attached to m_MsgBoxDock and that object is shown.
	/// </summary>
	public void ChangeVehicleUI(bool onVehicle)
	{
		if(onVehicle)
		{
			MsgBoxUI_BoxCtrl.DettachMsgBox();
			m_GoOffVehicleUI.SetActive(false);
		}
		else
		{
			MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
			m_GoOffVehicleUI.SetActive(true);
		}
	}


	/// <summary>
	/// Registers one handler per server message type. Both SetWeddingPlayerTypeSuc and
	/// SetWeddingPlayerType route to OnSetPlayerType, which only rebuilds the guest list.
	/// </summary>
	void Start()
	{
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_RequestStartWeddingFail,		    new NetMsgProcessor( OnStartWeddingFail ) );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_AutoStartWeddingFail,		    new NetMsgProcessor( OnAutoWeddingFail ) );

		// 婚礼会场
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_QuitWeddingRoomFail,			new NetMsgProcessor( OnQuitRoomFail ) );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_EnterWeddingPlayer,				new NetMsgProcessor( OnPlayerEnter ) );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_QuitWeddingPlayer,				new NetMsgProcessor( OnPlayerQuit ) );

		// 会场数据
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_ChangeWeddingRoomPwdSuc,		new NetMsgProcessor( OnChangePwdSuc ) );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_ChangeWeddingRoomPwdFail,		new NetMsgProcessor( OnChangePwdFail ) );

		// 宾客数据
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_SetWeddingPlayerTypeSuc,		new NetMsgProcessor( OnSetPlayerType ) );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_SetWeddingPlayerTypeFail,		new NetMsgProcessor( OnSetPlayerTypeFail ) );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_SetWeddingPlayerType,			new NetMsgProcessor( OnSetPlayerType ) );

		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_KickWeddingPlayerSuc,			new NetMsgProcessor( OnKickPlayerSuc ) );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_KickWeddingPlayerFail,			new NetMsgProcessor( OnKickPlayerFail ) );

		// 会场状态
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_WeddingRoomStateChanged,		new NetMsgProcessor( WeddingRoomStateChange ) );

		// 改名
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_ChangePlayerNameResult,			new NetMsgProcessor( OnChangeName ) );

		// 祝福信息
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_BlessingError,					new NetMsgProcessor( OnBlessingError ) );

		// 红包信息
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult,	new NetMsgProcessor( OnGetCoupleRedEnvelopeGiftInfoResult ) );

		// 查看玩家信息
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_OtherPlayerInfo,		new NetMsgProcessor( OnGetOtherPlayerInfo ) );

		// 拼车
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_ReceiveCarpoolVehicle,			new NetMsgProcessor( OnReceiveCarpoolVehicle ) );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_ReplyCarpoolVehicle,			new NetMsgProcessor( OnReplyCarpoolVehicle ) );
	}

	/// <summary>
	/// Set once the countdown reaches zero so that Update stops rewriting the label; OnShowWnd
	/// clears it again.
	/// </summary>
	private bool m_TimeUp = false;
	void Update()
	{
		// A negative remaining time leaves the label untouched.
		if (MyWeddingRoomData.m_WeddingTimeRemain >= 0 && !m_TimeUp)
		{
			// 剩余时间
			SetRemaindTime(MyWeddingRoomData.m_WeddingTimeRemain);
		}
	}

	#region 聊天
	/// <summary>
	/// Refreshes both the small and horn chat records, and only when the chat control is assigned.
	/// </summary>
	void ShowScreenChatWindow()
	{
		if (chatUI_HSCtrl != null)
		{
			chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
			chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
		}
	}
	#endregion

	// 显示婚礼会场的信息
	void ShowRoomInfo()
	{
		// Only a host who has a couple gets the change button. A married couple sees the review
		// button. Otherwise the start button is active only when both groom and bride are in the
		// room, and the grey m_StartWedding_hui object shows when it is not. Every other viewer
		// sees only the grey object.
		if( MyWeddingRoomData.m_IsHost && CoupleData.m_HasCouple )
		{
			m_ChangeBtn.gameObject.SetActive( true );
			if (CoupleData.m_MyCoupleInfo.m_HasMarried)
			{
				m_StartWedding.gameObject.SetActive(false);
				m_ReviewWedding.gameObject.SetActive(true);
				m_StartWedding_hui.SetActive(false);
			}
			else
			{
				bool isCanStartWedding = ( MyWeddingRoomData.IsGroomInRoom() && MyWeddingRoomData.IsBrideInRoom() );
				m_StartWedding.gameObject.SetActive( isCanStartWedding );
				m_ReviewWedding.gameObject.SetActive( false );
				m_StartWedding_hui.SetActive(!isCanStartWedding);
			}
		} 
		else
		{
			m_ChangeBtn.gameObject.SetActive( false );
			m_StartWedding.gameObject.SetActive( false );
			m_ReviewWedding.gameObject.SetActive( false );
			m_StartWedding_hui.SetActive(true);
		}

        if (MyWeddingRoomData.m_HasPwd)
        {
            m_RoomLock.gameObject.SetActive(true);
        }
        else
        {
            m_RoomLock.gameObject.SetActive(false);
        }
		// D3 pads the id to three digits, so room 7 shows as 007.
		m_RoomId.text = MyWeddingRoomData.m_WeddingRoomId.ToString("D3");
		m_RoomName.text = MyWeddingRoomData.m_WeddingRoomName;
		// The guest count is shown over a fixed 8, so 3 guests gives 3/8; several network handlers
		// rebuild the same text.
		m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();

		PlayerBase MainPlayer = CommonLogicData.MainPlayer;

        if (MainPlayer != null)
        {
            m_CurrentLine.text = MainPlayer.RoleAttr.CurLineName;

			if(MainPlayer.RoleAttr != null)
			{
				uint uRoleId = MainPlayer.RoleAttr.RoleID;
				// Groom and bride get the button for looking at red envelopes; every other player
				// gets the send button.
				if(uRoleId == MyWeddingRoomData.m_GroomId || uRoleId == MyWeddingRoomData.m_BrideId)
				{
					m_BtnLookEnvelope.SetActive(true);
					m_BtnSendEnvelope.SetActive(false);
				}
				else
				{
					m_BtnLookEnvelope.SetActive(false);
					m_BtnSendEnvelope.SetActive(true);
				}				
			}	
        }
	}

	void SetRemaindTime(float times)
	{
		if( times > 0 )
		{
			// The 86400 modulus wraps hours at a day. Example: 3725.6 truncates to 3725, which
			// gives 3725/3600 = 1 hour, 125/60 = 2 minutes and 5 seconds, shown as 01:02:05.
			int hour = ( ( int )times % 86400 ) / 3600;
			int minute = ( ( int )times % 3600 ) / 60;
			int second = ( ( int )times ) % 60;

			m_Time.text =hour.ToString("D2") + ":" + 
				          minute.ToString("D2") + ":" + 
						  second.ToString("D2");
		}
		else
		{
			// Zero or below shows 00:00:00 and latches m_TimeUp.
			m_TimeUp = true;
			m_Time.text = "00:00:00";
		}
	}

	//修改密码
	void OnClickResetBtn()
	{
		// Opens the password panel with its input preset to the current room password.
		m_ChangePwd.gameObject.SetActive(true);
		m_ChangePwd.PrepareReset();
	}
	
	//商城
	void OnClickMallBtn()
	{
		UIMgr.ShowUISync(UIFlag.UI_Mall, UIID, UIID);
	}

	// 宾客列表
	void OnClickGuestBtn()
	{
		m_GuestList.InitGuestList();
	}

	// 开始婚礼
	void OnClickWeddingBtn()
	{
		string sTipsInfo = SystemTips.GetTipsContent("Couple_CheckWedding");
		// DoWedding runs only if the player confirms the yes/no box.
		TipsBoxMgr.ShowYesNoTipsBox(sTipsInfo, DoWedding);
	}

	void DoWedding()
	{
		GameMsg_C2S_RequestStartWedding msg = new GameMsg_C2S_RequestStartWedding();
		NetworkMgr.SendMsg(msg);
	}

	// 回顾
	void OnClickReviewBtn()
	{
		// Shows the same confirmation and sends the same start-wedding request as the start
		// button.
		string sTipsInfo = SystemTips.GetTipsContent("Couple_CheckWedding");
		TipsBoxMgr.ShowYesNoTipsBox(sTipsInfo, DoWedding);
	}

	//返回
	void OnClickBackBtn()
	{
		TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Room_LeaveRoom"), QuitWeddingRoom );
	}

	void QuitWeddingRoom()
	{
		GameMsg_C2S_QuitWeddingRoom msg = new GameMsg_C2S_QuitWeddingRoom();
		// The request names the wedding hall as the destination; a failure reply is shown by
		// OnQuitRoomFail.
		msg.m_HallId = EWeddingRoomQuitTo.QuitTo_WeddingHall;
		NetworkMgr.SendMsg( msg );
	}

	#region option



	//显示 option menu
	void OnClickGuestItem( GameObject go )
	{
		if( go != null )
		{
			WeddingRoomUI_GuestItem item = go.GetComponent<WeddingRoomUI_GuestItem>();
			// Clicking the main player's own entry opens no option menu.
			if (item != null && !CommonLogicData.IsMainPlayer(item.m_GuestInfo.m_RoleId))
			{
				m_OptionList.ShowOptionList(item.transform, item.m_GuestInfo);
			}
		}
	}

	void OnClickBlocking()
	{
		// Forwards clicks on the blocking collider to the PlayMakerFSM as its OnClick event.
		m_FSM.Fsm.Event("OnClick");
	}

	void OnBoardToShow()
	{
		// Sends OnClick and hides the option list only when the guest block object is active.
		if (m_GuestBlock.gameObject.activeSelf)
		{
			m_FSM.Fsm.Event("OnClick");
			m_OptionList.HideObject();
		}
	}

	#endregion

	// 网络相应

	void OnStartWeddingFail( GameMsgBase msg )
	{
		GameMsg_S2C_RequestStartWeddingFail resultmsg = ( GameMsg_S2C_RequestStartWeddingFail )msg;
		string content = string.Empty;
		// For error type 8 the tip is formatted with an argument array whose second entry is
		// SystemManager's m_MinIntiForMarry. Other errors use the tip text without arguments.
		if (resultmsg.m_ErrorType == 8)
		{
			content = SystemTips.GetTipsContent(resultmsg.m_Error, new string[]{string.Empty, SystemManager.SysMgr.m_MinIntiForMarry.ToString()});
		}
		else
		{
			content = SystemTips.GetTipsContent(resultmsg.m_Error);
		}
		TipsBoxMgr.ShowOKTipsBox(content);
	}

	void OnAutoWeddingFail( GameMsgBase msg )
	{
		GameMsg_S2C_AutoStartWeddingFail resultmsg = ( GameMsg_S2C_AutoStartWeddingFail )msg;
		string content = string.Empty;
		// Follows the pattern of OnStartWeddingFail but keys on error type 6. Closing the tip box
		// calls QuitRoom.
		if (resultmsg.m_ErrorType == 6)
		{
			content = SystemTips.GetTipsContent(resultmsg.m_Error, new string[]{string.Empty, SystemManager.SysMgr.m_MinIntiForMarry.ToString()});
		}
		else
		{
			content = SystemTips.GetTipsContent(resultmsg.m_Error);
		}
		TipsBoxMgr.ShowOKTipsBox(content, QuitRoom);
	}

	void OnQuitRoomFail( GameMsgBase msg )
	{
		GameMsg_S2C_QuitWeddingRoomFail resultmsg = ( GameMsg_S2C_QuitWeddingRoomFail )msg;
		string content = SystemTips.GetTipsContent( resultmsg.m_Error );
		TipsBoxMgr.ShowOKTipsBox( content );
	}

	void OnPlayerEnter( GameMsgBase msg )
	{
		GameMsg_S2C_EnterWeddingPlayer resultmsg = ( GameMsg_S2C_EnterWeddingPlayer )msg;
		// Start-button availability depends on groom and bride being present. Room info is
		// therefore rebuilt only when one of them enters and the viewer is host, while the guest
		// list and count refresh for every entry.
		if (resultmsg.m_PlayerInfo.m_RoleId == MyWeddingRoomData.m_GroomId || resultmsg.m_PlayerInfo.m_RoleId == MyWeddingRoomData.m_BrideId)
		{
			if (MyWeddingRoomData.m_IsHost)
			{
				ShowRoomInfo();
			}
		}
		m_GuestList.InitGuestList();
		m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
	}

	void OnPlayerQuit( GameMsgBase msg )
	{
		GameMsg_S2C_QuitWeddingPlayer resultmsg = ( GameMsg_S2C_QuitWeddingPlayer )msg;
		// Same rule as OnPlayerEnter, applied when the groom or bride leaves.
		if (resultmsg.m_QuitPlayerId == MyWeddingRoomData.m_GroomId || resultmsg.m_QuitPlayerId == MyWeddingRoomData.m_BrideId)
		{
			if (MyWeddingRoomData.m_IsHost)
			{
				ShowRoomInfo();
			}
		}
		m_GuestList.InitGuestList();
		m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
	}

    void OnChangePwdSuc(GameMsgBase msg)
	{
        // The lock icon follows m_HasPwd in MyWeddingRoomData; the message itself is not read.
        if (MyWeddingRoomData.m_HasPwd)
        {
            m_RoomLock.gameObject.SetActive(true);
        }
        else
        {
            m_RoomLock.gameObject.SetActive(false);
        }
	}

	void OnChangePwdFail( GameMsgBase msg )
	{
		GameMsg_S2C_ChangeWeddingRoomPwdFail resultmsg = ( GameMsg_S2C_ChangeWeddingRoomPwdFail )msg;
		string content = SystemTips.GetTipsContent( resultmsg.m_Error );
		TipsBoxMgr.ShowOKTipsBox( content );
	}

	void OnSetPlayerTypeFail( GameMsgBase msg )
	{
		GameMsg_S2C_SetWeddingPlayerTypeFail resultmsg = ( GameMsg_S2C_SetWeddingPlayerTypeFail )msg;
		string content = SystemTips.GetTipsContent( resultmsg.m_Error );
		TipsBoxMgr.ShowOKTipsBox( content );
	}

	void OnSetPlayerType( GameMsgBase msg )
	{
		m_GuestList.InitGuestList();
	}

	void OnKickPlayerSuc( GameMsgBase msg )
	{
		m_GuestList.InitGuestList();
		m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
	}

	void OnKickPlayerFail( GameMsgBase msg )
	{
		GameMsg_S2C_KickWeddingPlayerFail resultmsg = ( GameMsg_S2C_KickWeddingPlayerFail )msg;
		string content = SystemTips.GetTipsContent( resultmsg.m_Error );
		TipsBoxMgr.ShowOKTipsBox( content );
	}

	void WeddingRoomStateChange( GameMsgBase msg )
	{
		// Rebuilds the room info, buttons included, along with the guest list and count.
		ShowRoomInfo();
		m_GuestList.InitGuestList();
		m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
	}

	void QuitRoom()
	{
		// Runs MyWeddingRoomData.QuitRoom as a coroutine on the shared MainCoroutine object, with
		// the wedding hall as destination.
		MainCoroutine.mainCoroutine.StartCoroutine( MyWeddingRoomData.QuitRoom( EWeddingRoomQuitTo.QuitTo_WeddingHall ) );
	}

	void OnChangeName( GameMsgBase msg )
	{
		m_GuestList.InitGuestList();
	}

	void OnBlessingError( GameMsgBase msg )
	{
		GameMsg_S2C_BlessingError ret = msg as GameMsg_S2C_BlessingError;
		TipsBoxMgr.ShowOKTipsBox( SystemTips.GetTipsContent(ret.m_errorCode) );
	}

	void OnClickLookRedEnvelope()
	{
		GameMsg_C2S_GetCoupleRedEnvelopeGiftInfo msg = new GameMsg_C2S_GetCoupleRedEnvelopeGiftInfo();
		msg.m_PairID = MyWeddingRoomData.m_PairID;
		NetworkMgr.SendMsg( msg );
        // Waits for the gift info result, which OnGetCoupleRedEnvelopeGiftInfoResult handles by
        // opening and filling m_RedEnvelopeInfoUI.
        MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult });
	}

	void OnClickSendRedEnvelope()
	{
		// Opens the send screen and passes it the couple's pair id.
		UIMgr.ShowUISync( UIFlag.UI_SendRedEnvelope, MyWeddingRoomData.m_PairID );
	}

	void OnGetCoupleRedEnvelopeGiftInfoResult( GameMsgBase msg )
	{
		GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult ret = msg as GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult;
		m_RedEnvelopeInfoUI.gameObject.SetActive( true );
		m_RedEnvelopeInfoUI.Inited( ret );
	}

	void OnGetOtherPlayerInfo(GameMsgBase msg)
	{
		GlobalFunc.GetOtherPlayerInfo(msg);
	}

	void OnReceiveCarpoolVehicle(GameMsgBase msg)
	{
		// The invitation is dropped without notice if the main player wears a transform cloth, if
		// AmusementData.m_MeItemIndex is non-zero, or if the player is already on a vehicle.
		// Otherwise it is queued as a message box entry carrying the vehicle, inviter and scene
		// ids.
		bool sign = true;
		PlayerBase player = CommonLogicData.MainPlayer;
		if(player != null && player.RoleItem != null && player.RoleItem.HasTransformCloth())
		{
			sign = false;
		}
		if(AmusementData.m_MeItemIndex != 0)
		{
			sign = false;
		}
		if(VehicleData.IsOnVehicle)
		{
			sign = false;
		}

		if(sign)
		{
			GameMsg_S2C_ReceiveCarpoolVehicle recMsg = (GameMsg_S2C_ReceiveCarpoolVehicle)msg;
			VehicleInviteInfo info = new VehicleInviteInfo();
			info.m_nVehicleID = recMsg.m_nVehicleID;
			info.m_nInviteID = recMsg.m_nInviterID;
			info.m_strInviteName = recMsg.m_strInviterName;
			info.m_nSceneID = recMsg.m_nSceneID;
			
			MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_VehicleReceive, info, recMsg.m_strInviterName);
		}
	}

	void OnReplyCarpoolVehicle(GameMsgBase msg)
	{
		GameMsg_S2C_ReplyCarpoolVehicleRes recMsg = (GameMsg_S2C_ReplyCarpoolVehicleRes)msg;
		// Only a non-zero error type shows a tip, and the error type is passed as the second
		// format argument.
		if(recMsg.m_nErrorType != 0)
		{
			string str = SystemTips.GetTipsContent(string.Empty, new string[]{string.Empty, recMsg.m_nErrorType.ToString()});
			TipsBoxMgr.ShowOKTipsBox(str);
		}
	}
}
