/*
 * Runs the lobby window. Showing it closes every sub-dialog, builds or redisplays the room list,
 * renders the main player and any equipped pet into UI cameras, attaches the media and message-box
 * docks, and sends EnterLobby; hiding undoes these steps and sends ExitLobby. A room-list unit
 * asks for data through RequestSearch, which stores that unit and starts a coroutine that waits
 * for the filter flags before sending the list request. OnSearchResponse then hands the reply to
 * the stored unit and updates the page label. Mode and waiting toggles change the filter and
 * rebuild the list, and guide arrows follow the current guide step.
 */
using UnityEngine;
using System.Collections;

using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Pet;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;

public class LobbyUI_Ctrl : UIWnd 
{
	[SerializeField]
	LobbyUI_DRoomList m_RoomList = null;

	[SerializeField]
	LobbyUI_DCreateRoom m_CreateRoomUI = null;

	[SerializeField]
	LobbyUI_DRoomPwd m_RoomPwdUI = null;

	[SerializeField]
	LobbyUI_DMatchApply m_MatchApplyUI = null;

	[SerializeField]
	LobbyUI_DMatchWait m_MatchWaitUI = null;
	
	[SerializeField]
	LobbyUI_DFindRoom m_FindRoomUI = null;

	[SerializeField]
    Transform m_RoleTL = null;

    [SerializeField]
    Transform m_RoleBR = null;

	[SerializeField]
	Transform m_PetTL = null;

	[SerializeField]
	Transform m_PetBR = null;

    [SerializeField]
    Camera m_MainCamera = null;
	
	[SerializeField]
	UILabel m_PageLabel = null;
	
	[SerializeField]
	UILabel m_ModeLabel = null;

	[SerializeField]
	ChatUI_HSCtrl chatUI_HSCtrl = null;

	[SerializeField]
	Transform m_MediaPlayerDock = null;
	
	[SerializeField]
	Transform m_NewGuideCreateDock = null;
	[SerializeField]
	Transform m_NewGuideCreateTL = null;
	[SerializeField]
	Transform m_NewGuideCreateBR = null;
		
	[SerializeField]
	Transform m_NewGuideFriendDock = null;
	[SerializeField]
	Transform m_NewGuideClose = null;

	[SerializeField]
	PlayerScrutinizeControl m_ScrutinizeControl = null;

	[SerializeField]
	PetScrutinizeControl m_PetScrutinizeControl = null;	

	//MsgBox
    [SerializeField]
    Transform m_MsgBoxDock = null;
		
	[SerializeField]
	UILabel m_lblCurrentLine = null;
	
	/// <summary>
	/// Set in OnAwake and cleared in OnDestroyWnd, so lobbycontrol returns null whenever no lobby
	/// window exists.
	/// </summary>
	static LobbyUI_Ctrl s_LobbyControl = null;

    PlayerBase m_MainPlayer = null;
	
	/// <summary>
	/// Page count handed to ReinitList every time the room list is rebuilt.
	/// </summary>
	int m_PageCount = 2;
    /// <summary>
    /// Unit waiting for a room-list reply; OnSearchResponse ignores replies while this is null, and
    /// ReloadPage and DestorySearch clear it.
    /// </summary>
    LobbyUI_DRoomUnit m_RequestRoomUnit = null;

	bool m_BSpectator = false;
	bool m_BInWaiting = false;
	/// <summary>
	/// Becomes true once RequestServerRoom has sent a request; until then ReloadPage does nothing.
	/// </summary>
	bool m_BSearchReady = false;
	/// <summary>
	/// RequestServerRoom waits while either this flag or m_BStateReady is false; both start true,
	/// and the code here only ever sets them to true.
	/// </summary>
	bool m_BModeReady = true;
	bool m_BStateReady = true;

	/// <summary>
	/// Mode filter sent as a byte in the room-list request; None is the "all modes" choice.
	/// </summary>
	LoveDance.Client.Common.SongMode m_CurSongMode = LoveDance.Client.Common.SongMode.None;
	
	Pet m_curPet = null;
	/// <summary>
	/// Key returned by CreateUIPetCamera and needed to destroy that camera; 0 while no pet camera
	/// exists.
	/// </summary>
	int m_nPetCameraKey = 0;

    public static LobbyUI_Ctrl lobbycontrol
    {
        get
		{ 
			return s_LobbyControl; 
		}
    }

	public bool IsSpectator
	{
		get
		{
			return m_BSpectator;
		}
	}
	
    public override void OnAwake()
    {
		s_LobbyControl = this;
	}

    public override void OnDestroyWnd()
    {
        s_LobbyControl = null;
	}

	void Start()
	{
        // These handlers are registered once in Start, while the Messenger listeners below are
        // added on every show and removed on every hide.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRoomListRes, OnSearchResponse);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreatingRoomFail, OnCreateRoomFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterRoomFail, OnEnterRoomFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RoomRequriePwd, OnRoomRequirePwd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OtherPlayerInfo, OnGetOtherPlayerInfo);
    }

	public override void OnShowWnd(WndData wndData)
	{
        // Removed again in OnHideWnd, so each show must be matched by a hide to keep one listener
        // per event.
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.AddListener("NewGuide_ShowGuideArrow_LobbyCreate", ShowNewGuideArrow);
		
		m_CreateRoomUI.gameObject.SetActive(false);
		m_RoomPwdUI.gameObject.SetActive(false);
		m_MatchApplyUI.gameObject.SetActive(false);
		m_MatchWaitUI.gameObject.SetActive(false);
		m_FindRoomUI.gameObject.SetActive(false);

		// HasInit decides between redisplaying the existing pages and building them anew;
		// ResetRoomList clears it to force a rebuild on the next show.
		if(m_RoomList.HasInit)
		{
			m_RoomList.ShowList();
		}
		else
		{
			m_RoomList.ReinitList(m_PageCount);
		}
		
		ShowPlayer();
		ShowScreenChatWindow();

        _InitWnd();

		MediaPlayerControl.AttachMedia(m_MediaPlayerDock);
		MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);

		// The server is told about lobby entry only after the UI is ready; OnHideWnd sends the
		// matching ExitLobby.
		EnterLobby();

		base.OnShowWnd(wndData);
	}
	
	public override void OnHideWnd()
	{
		// Removes the pet and role UI cameras created in ShowPlayer before the docks are detached
		// and ExitLobby is sent.
		HidePlayer();
		MediaPlayerControl.DettachMedia();
		MsgBoxUI_BoxCtrl.DettachMsgBox();

		ExitLobby();

        HideNewGuideArrow();        
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_LobbyCreate", ShowNewGuideArrow);
		base.OnHideWnd();
	}

	void EnterLobby()
	{
		GameMsg_C2S_EnterLobby enterLobbyReq = new GameMsg_C2S_EnterLobby();
		NetworkMgr.SendMsg(enterLobbyReq);
	}

	void ExitLobby()
	{
		GameMsg_C2S_ExitLobby exitLobbyReq = new GameMsg_C2S_ExitLobby();
		NetworkMgr.SendMsg(exitLobbyReq);
	}

	void OnBackBtnClick(GameObject obj)
	{
        if (CSceneBehaviour.Current != null)
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (worldScene != null)
            {
                worldScene.LeaveBuilding(UIID);
            }
        }
	}

	void OnRefreshClick(GameObject obj)
	{
		if(m_RoomList != null)
		{
			m_RoomList.RefreshCurrent();
		}
	}
	
    void OnSpectatorChecked(bool Checked)
	{
		m_BSpectator = Checked ? true : false;
	}

	void OnInWaitingChecked(bool Checked)
	{
		// Marks the state filter ready before reloading, so a RequestServerRoom loop that is
		// waiting can go on with the new waiting filter.
		m_BStateReady = true;
		m_BInWaiting = Checked ? true : false;
		ReloadPage();
	}

	/// <summary>
	/// Like the other mode handlers, only the toggle being switched on acts; a false call leaves
	/// the filter unchanged.
	/// </summary>
	public void OnAllRoomChecked(bool Checked)
	{
		if(Checked)
		{
			m_BModeReady = true;
			m_CurSongMode = SongMode.None;
			// ReloadPage only rebuilds after a first search, so choosing a mode earlier only
			// changes what the next request sends.
			ReloadPage();
			m_ModeLabel.text = SystemTips.GetTipsContent("All_AllMode");
		}
	}
	
	public void OnTaikoModeChecked(bool Checked)
	{
		if(Checked)
		{
			m_BModeReady = true;
			m_CurSongMode = SongMode.Taiko;
			ReloadPage();
			m_ModeLabel.text = SystemTips.GetTipsContent("All_TaikoMode");
		}
	}

	public void OnTraditionModeChecked(bool Checked)
	{
		if(Checked)
		{
			m_BModeReady = true;
			m_CurSongMode = SongMode.Tradition;
			ReloadPage();
			m_ModeLabel.text = SystemTips.GetTipsContent("All_TraditionMode");
		}
	}
	
	public void OnOsuMideChecked(bool Checked)
	{
		if(Checked)
		{
			m_BModeReady = true;
			m_CurSongMode = SongMode.Osu;
			ReloadPage();
			m_ModeLabel.text = SystemTips.GetTipsContent("All_OsuMode");
		}
	}
	
	public void OnRhythmModeChecked(bool Checked)
	{
		if(Checked)
		{
			m_BModeReady = true;
			m_CurSongMode = SongMode.Rhythm;
			ReloadPage();
			m_ModeLabel.text = SystemTips.GetTipsContent("All_RhythmMode");
		}
	}
	
	public void OnHeartBeatModeChecked(bool Checked)
	{
		if(Checked)
		{
			m_BModeReady = true;
			m_CurSongMode = SongMode.HeartBeat;
			ReloadPage();
			m_ModeLabel.text = SystemTips.GetTipsContent("All_HeartBeatMode");
		}
	}
	
	public void OnAuditionModeChecked(bool Checked)
	{
		if(Checked)
		{
			m_BModeReady = true;
			m_CurSongMode = SongMode.Audition;
			ReloadPage();
			m_ModeLabel.text = SystemTips.GetTipsContent("All_AuditionMode");
		}
	}

    public void OnRainbowModeChecked(bool Checked)
    {
        if (Checked)
        {
            m_BModeReady = true;
            m_CurSongMode = SongMode.Rainbow;
            ReloadPage();
            m_ModeLabel.text = SystemTips.GetTipsContent("All_RainbowMode");
        }
    }

	public void OnSuperOusModeChecked(bool Checked)
	{
		if(Checked)
		{
			m_BModeReady = true;
			m_CurSongMode = SongMode.SuperOsu;
			ReloadPage();
			m_ModeLabel.text = SystemTips.GetTipsContent("All_SuperOsuMode");
		}
	}
	
	public void OnFindRoomById(uint roomId)
	{
		RequestTryEnterRoom(roomId);
	}
	
	/// <summary>
	/// Sends the spectator choice with the room id; failures and password prompts come back through
	/// the handlers registered in Start.
	/// </summary>
	public void RequestTryEnterRoom(uint roomId)
	{
		NetworkMgr.SendMsg( new GameMsg_C2S_TryEnterRoom()
		{
			m_nRoomID = roomId,
			m_bAudience = m_BSpectator,
            m_nPhoneOS = (byte)CommonValue.PhoneOS
		});
    }

	void ReloadPage()
	{
		if(m_RoomList != null)
		{
			// Clearing the pending unit before rebuilding makes OnSearchResponse ignore any reply
			// to a request made under the old filter.
			if(m_BSearchReady)
			{
				m_RequestRoomUnit = null;
				m_RoomList.ReinitList(m_PageCount);
			}
		}
	}
	
	void ShowPlayer()
	{
        m_MainPlayer = CommonLogicData.MainPlayer;
        if (m_MainPlayer != null)
        {
            // The role is drawn in the screen area between the top-left and bottom-right dock
            // positions, seen through the main camera.
            m_MainPlayer.CreateUIRoleCamera(m_RoleTL.position, m_RoleBR.position, m_MainCamera);

            m_ScrutinizeControl.TargetPlayer = m_MainPlayer;
	
	        // A pet camera is made only when the role has an equipped pet; otherwise m_curPet
	        // stays null and HidePlayer skips the pet.
	        m_curPet = PetData.GetPlayerEquipedPet(m_MainPlayer.RoleAttr.RoleID);
	        if (m_curPet != null)
	        {
		        m_nPetCameraKey = m_curPet.CreateUIPetCamera(m_PetTL.position, m_PetBR.position, m_MainCamera,  new CameraLevel(CameraLevel.UICross), GameLayer.Pet);
		        m_PetScrutinizeControl.InitControl(m_curPet, m_nPetCameraKey);
	        }
	
        }
	}

	void HidePlayer()
	{
        if (m_MainPlayer != null)
        {
            // The pet camera is torn down by its stored key and the key reset, then the role
            // camera goes.
            if( m_curPet != null )
	        {
		        m_curPet.DestroyUIPetCamera(m_nPetCameraKey);
		        m_nPetCameraKey = 0;
		        m_curPet = null;
	        }            
            
            m_MainPlayer.DestroyUIRoleCamera();
            m_MainPlayer = null;
        }
	}

    void OnSearchResponse(GameMsgBase msg)
    {
        // Replies that arrive while no unit is waiting are dropped.
        if (m_RequestRoomUnit != null)
        {
	        GameMsg_S2C_GetRoomListRes roomList = (GameMsg_S2C_GetRoomListRes)msg;
	
			StartCoroutine( m_RequestRoomUnit.InitRooms(roomList.m_nCurPage, roomList.m_nTotalCount, roomList.m_RoomInfoList) );
	
			int nTotalCount = roomList.m_nTotalCount;
			// Six rooms per page group, rounded up: 13 rooms gives 13/6 = 2 with remainder 1, so 3
			// groups; 12 gives 2; 0 gives 0, which is raised to 1 below.
			int nTotalPageGroup = ( nTotalCount % 6 == 0 ) ? nTotalCount / 6 : nTotalCount / 6 + 1;
			if( nTotalPageGroup == 0)
				nTotalPageGroup++;
	
			// The server page number starts at 0, so 1 is added for the label; the first tips
			// argument is left empty.
			m_PageLabel.text = SystemTips.GetTipsContent("Lobby_Page", new string[] {"", roomList.m_nCurPage+1 +"", nTotalPageGroup +""});
		}
    }

	void OnCreateRoomFail(GameMsgBase msg)
	{
		GameMsg_S2C_CreateRoomFail createRoomFail = (GameMsg_S2C_CreateRoomFail)msg;
		// The server error text is used as a tips key and looked up before it is shown.
		TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(createRoomFail.m_strError), null);
	}
	
	void OnEnterRoomFail(GameMsgBase msg)
	{
		GameMsg_S2C_EnterRoomFail enterRoomFail = (GameMsg_S2C_EnterRoomFail)msg;
		TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(enterRoomFail.m_strError), null);
	}

	void OnMatchBtnClick(GameObject obj)
	{    
		m_MatchApplyUI.gameObject.SetActive(true);
		
		m_MatchApplyUI.PrepareMatchApply();
	}
	
	void OnRoomRequirePwd(GameMsgBase msg)
	{
		m_RoomPwdUI.gameObject.SetActive(true);
		
		GameMsg_S2C_RoomRequriePwd roomPwd = (GameMsg_S2C_RoomRequriePwd)msg;
		m_RoomPwdUI.Prepare(roomPwd.m_nRoomID);
	}

    /// <summary>
    /// Ignores its argument and clears whichever unit is pending.
    /// </summary>
    public void DestorySearch(LobbyUI_DRoomUnit roomUnit)
    {
        m_RequestRoomUnit = null;
    }

    public void RequestSearch(LobbyUI_DRoomUnit roomUnit)
    {
        // Only the latest requester is kept, so a reply goes to whichever unit asked most
        // recently.
        m_RequestRoomUnit = roomUnit;
        StartCoroutine(RequestServerRoom(roomUnit.RoomPage));
    }

    IEnumerator RequestServerRoom(int nPage)
    {
		// Checks once per frame until both filter flags are true.
		while(!m_BModeReady || !m_BStateReady)
		{
			yield return null;
		}

		m_BSearchReady = true;

		// m_bAll is the inverse of the waiting filter; mode and page are cast to byte, so page
		// numbers above 255 wrap.
		NetworkMgr.SendMsg( new GameMsg_C2S_GetRoomList()
		{
			m_bAll = !m_BInWaiting,
			m_nMode = (byte)m_CurSongMode,
			m_nPage = (byte)nPage
		});
    }

	public void RequestApplyMatch(SongMode mode)
    {
		NetworkMgr.SendMsg( new GameMsg_C2S_ApplyMatch()
		{
			m_nMode = (byte)mode,
            m_nPhoneOS = (byte)CommonValue.PhoneOS
		});

		// After sending the match request, the wait dialog opens and shows the mode name chosen in
		// the apply dialog.
		m_MatchWaitUI.gameObject.SetActive(true);
		
		m_MatchWaitUI.SetChoosedMode(m_MatchApplyUI.ModeName);
    }

	void OnCreateBtnClick(GameObject Obj)
	{
		m_CreateRoomUI.gameObject.SetActive(true);
		
		m_CreateRoomUI.PrepareCreate();
	}
	
	void OnFindRoomBtnClick(GameObject Obj)
	{
		m_FindRoomUI.gameObject.SetActive(true);
		
		m_FindRoomUI.PrepareCreate();
	}

	void OnClickFriendRecommendBtn()
	{
		UIMgr.ShowUISync(UIFlag.UI_FriendRecommend, null);
	}

	public void RequestCancelMatch()
    {
		GameMsg_C2S_CancelMatch cancelMatchReq = new GameMsg_C2S_CancelMatch();
		NetworkMgr.SendMsg(cancelMatchReq);
    }
		
	/// <summary>
	/// Order matters here: mark the match, show loading, stop music, release the UI cameras,
	/// destroy all UI, create the room players, load the match stage, then hide loading.
	/// </summary>
	public IEnumerator LobbyToMatch(byte[] stageInfo)
    {
		RoomData.HasInMatch = true;

		Loading_StageCtrl.ShowStageLoading(true);
		
		MediaPlayerControl.StopMusic();
		
		HidePlayer();

		UIMgr.DestoryAllUI();

		// The enumerator is stepped by hand, one MoveNext per frame; the values it yields are
		// dropped rather than waited on.
		IEnumerator itor = RoomData.CreateAllRoomPlayer();
		while(itor.MoveNext())
		{
			yield return null;
		}

		itor = UIMgr.LoadMatch(stageInfo);
		while(itor.MoveNext())
		{
			yield return null;
		}

        Loading_StageCtrl.ShowStageLoading(false);
    }
	
	void ClickWorldBtn()
    {
        if (CSceneBehaviour.Current != null)
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (worldScene != null)
            {
                worldScene.LeaveBuilding(UIID);
            }
        }
	}

	void ClickMallBtn()
	{
        if (CSceneBehaviour.Current != null)
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (worldScene != null)
            {
				// Asks the world scene to switch from the lobby building to the mall.
				SwitchInfo si = new SwitchInfo(UIFlag.UI_Lobby , UIFlag.UI_Mall);
                worldScene.SwitchBuilding(si);
            }
        }
    }
	
	public void ResetRoomList()
	{
		m_RoomList.HasInit = false;
	}

	private void ShowScreenChatWindow()
	{
		if (chatUI_HSCtrl != null)
		{
			chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();

			chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
		}
	}

    void _InitWnd()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            m_lblCurrentLine.text = mainPlayer.RoleAttr.CurLineName;
        }
        else
        {
            Debug.LogError("LobbyUI_Ctrl _InitWnd, PlayerBase can not be null.");
        }

        ShowNewGuideArrow();        
    }

    void ShowNewGuideArrow()
    {
        // Guide UI is handled only while the guide quest state is below 4 and the step is one this
        // lobby serves. The add-friend dialog comes first, then the create-room arrow for the
        // dance and tradition steps, the friend arrow, and the close-button arrow.
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide())
        {
            if (NeedShowDialog() && !UIMgr.IsUIShowing(UIFlag.UI_Quest) && !NewGuideData.m_HasShowDialog)
            {
                /// 如果角色等级大于14级，不显示这段对话
                PlayerBase mainPlayer = CommonLogicData.MainPlayer;
                // The dialog is also skipped when there is no main player or on the first entry
                // into the world.
                bool ret = mainPlayer != null && mainPlayer.RoleAttr.Level <= 14 && ( !MainLogic.FirstEnterWorld );
                if (ret)
                    NewGuideData.ShowQuestStartDialog();
            }
            else if (ShowGuideCreateRoom())
            {
                // In blocking mode the create-button corners are turned into screen points with
                // the main camera and passed along with the dock.
                if (NewGuideData.m_GuideBlocking)
                {
                    Vector3 tl = m_MainCamera.WorldToScreenPoint(m_NewGuideCreateTL.position);
                    Vector3 br = m_MainCamera.WorldToScreenPoint(m_NewGuideCreateBR.position);
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCreateDock, GuideArrowDir.T2B, tl, br);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCreateDock, GuideArrowDir.T2B);
                }
            }
            else if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideFriendDock, GuideArrowDir.T2B);
            }
            else if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideOpenClothEffect
                || NewGuideData.m_CurrentGuideStep == NewGuideStep.GuidePhoto)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideClose, GuideArrowDir.L2R);
            }
        }
    }

    void HideNewGuideArrow()
    {
        // Uses the same condition as ShowNewGuideArrow, so the arrow is detached only when this
        // window could have attached it.
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    bool NeedShowGuide()
    {
        return ShowGuideCreateRoom()
            || NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend
            || NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideOpenClothEffect
            || NewGuideData.m_CurrentGuideStep == NewGuideStep.GuidePhoto;
    }

    bool ShowGuideCreateRoom()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDance
                || NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideTradition;
    }

    void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        GlobalFunc.GetOtherPlayerInfo(msg);
    }

    public void ShowPet()
    {
        // Repeats the pet setup of ShowPlayer; it relies on m_MainPlayer being set by ShowPlayer
        // and does nothing after HidePlayer.
        if (m_MainPlayer != null && m_MainPlayer.RoleAttr != null)
        {
            m_curPet = PetData.GetPlayerEquipedPet(m_MainPlayer.RoleAttr.RoleID);
            if (m_curPet != null)
            {
                m_nPetCameraKey = m_curPet.CreateUIPetCamera(m_PetTL.position, m_PetBR.position, m_MainCamera, new CameraLevel(CameraLevel.UICross), GameLayer.Pet);
                m_PetScrutinizeControl.InitControl(m_curPet, m_nPetCameraKey);
            }
        }
    }

    bool NeedShowDialog()
    {
        // Only the add-friend step gets the quest dialog; every other step uses arrows.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend)
            return true;
        return false;
    }
}
