/*
 * Drives the lantern mode's two screens: a main cover with a picture list, and a stage section
 * list for either main-plot or themed stages. OnShowWnd picks the starting screen from the static
 * LanternData choice flags and an optional byte rule, then asks the server for friend contact
 * info. Button handlers send stage-list requests, and the replies (registered in Start) fade
 * pieces out through LanternScene, passing ShowSection or ShowMainUI as the completion callback.
 * m_bIsMainPlot and the LanternData choice flags are kept in step, so re-entering the window
 * reopens the same list. Story and zone-info replies open other windows.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;

// 普通关卡
public class LanternControl : UIWnd {

	#region -------  Member  -------

	/// <summary>
	/// SetTransformToScene moves both of these onto the scene's first stand position each time
	/// ShowWholeUI runs.
	/// </summary>
	[SerializeField]
	private Transform m_TransMainUI;
	[SerializeField]
	private Transform m_TransSectionUI;

	// 右上方的角色信息
	[SerializeField]
	private LanternInfomation m_LanternInfo;
	// 排行榜按钮
	[SerializeField]
	private LanternBoard m_LanternBoard;
	// 消息按钮
	[SerializeField]
	private LanternNews m_LanternNews;
	// 关卡列表ui
	[SerializeField]
	private LanternSection m_LanternSection;

	/// <summary>
	/// These markers are shown from LanternData new-stage flags in ShowMainUI. Clicking the
	/// matching button clears the flag, so the marker is hidden the next time the main screen is
	/// shown.
	/// </summary>
	[SerializeField]
	private UISprite m_SpriteNewMainPlot;
	[SerializeField]
	private UISprite m_SpriteNewThemed;

	/// <summary>
	/// Enabled only on the main-screen path of OnShowWnd, and disabled while the book opens or a
	/// section list is shown.
	/// </summary>
	[SerializeField]
	private UIButtonMessage m_BtnMsgOpenBook;
	// 过渡盖
	[SerializeField]
	private GameObject m_GoBlocking;
	// 主界面UI
	[SerializeField]
	private GameObject m_GoMainCover;
	// 消失在镜头里的ui
	[SerializeField]
	private GameObject m_GoMainExistBtn;
	// 图谱列表预制体
	[SerializeField]
	private GameObject m_GoShowPicturePrefab;

	// 好友交流信息
	[SerializeField]
	private LanternVitControl m_VitControl;

	// 图谱列表
	private LanternPictureList m_PictureList;
	// 是否是是主线
	private bool m_bIsMainPlot;
	#endregion

	#region -------  Init Function  -------

	public override void OnShowWnd(WndData wndData)
	{
		bool bMainUI = true;
		// The info panel starts hidden on every show; ShowSection initialises it again for the
		// chosen plot.
		m_LanternInfo.InitToHide();

		// 再次进入
		if(LanternData.m_IsChooseMainPlot)
		{
			bMainUI = false;
			m_bIsMainPlot = true;

			ShowWholeUI();
			ShowSection();
		}
		else if(LanternData.m_IsChooseThemedPlot)
		{
			bMainUI = false;
			m_bIsMainPlot = false;

			ShowWholeUI();
			ShowSection();
		}

		if(null != wndData && null != wndData.ExData)
		{
			// ExData must be a boxed byte; unboxing a boxed value of another type throws
			// InvalidCastException.
			byte excuteRule = (byte)wndData.ExData;
			
			// Any nonzero rule skips the main screen, even one that matches no case below; for
			// example, rule 3 only leaves bMainUI false.
			if(excuteRule != 0)
			{
				bMainUI = false;

				switch(excuteRule)
				{
				// Rule 1 clears the star dust story flag and forwards a dust-button click to the
				// info panel. With DontRequireReceiver, a missing handler raises no error.
				case 1:
					LanternData.m_StarDustStroy = false;
					m_LanternInfo.SendMessage( "OnClickDustBtn", SendMessageOptions.DontRequireReceiver );
					break;

				case 2:
					// Rule 2 reopens the zone window on the current stage, with both current and
					// next set to the same index. Nothing opens when there is no current zone
					// info.
					if(null != LanternData.m_CurZoneInfo)
					{
						LanternZoneWndParam wndParam = new LanternZoneWndParam();
						wndParam.m_EnterZoneType = 0;
						wndParam.m_CurStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
						wndParam.m_NextStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
						wndParam.m_AutoStart = false;
						UIMgr.ShowUISync(UIFlag.UI_LanternZone, wndParam );
					}
					break;
				}
			}
		}

		// On the main path, blocking stays on until OnClickBook runs ShowWholeUI, whose ShowMainUI
		// turns it off.
		if(bMainUI)
		{
			m_GoBlocking.SetActive(true);
			m_GoMainExistBtn.SetActive(true);
			m_BtnMsgOpenBook.enabled = true;
		}
		else
		{
			m_GoBlocking.SetActive(false);
			m_BtnMsgOpenBook.enabled = false;
		}
		
		// Friend contact info is requested on every show; its reply activates m_VitControl and
		// sets m_bReadyShow.
		GameMsg_C2S_GetFriendContactInfo msg = new GameMsg_C2S_GetFriendContactInfo();
		NetworkMgr.SendMsg( msg );
		MsgWaitControl.StartWaiting( GameMsgType.MSG_S2C_GetFriendContactInfoResult );

		base.OnShowWnd(wndData);
	
	}

	/// <summary>
	/// The picture list reference is cleared before Destroy, so the next ShowPictureList
	/// instantiates a new one.
	/// </summary>
	public override void OnHideWnd()
	{
		if(m_LanternSection.gameObject.activeSelf)
		{
			m_LanternSection.ClearSectionList();
			m_LanternSection.gameObject.SetActive(false);
		}

		if(null != m_PictureList)
		{
			GameObject goPictureList = m_PictureList.gameObject;
			m_PictureList.ClearPictureList();
			m_PictureList = null;
			Destroy(goPictureList);
		}

		base.OnHideWnd();
	}

	/// <summary>
	/// The handlers are registered once in Start, so replies reach this component whether or not it
	/// was the window that sent the request.
	/// </summary>
	void Start()
	{
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_RequestMainStageListRes, OnGetMainStageList );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_RequestThemedStageListRes, OnGetThemedStageList );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_SendInstanceZoneInfo, OnGetInstanceZoneInfo );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_SendInstanceZoneInfoFail, OnGetInstanceZoneInfoFail );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_RequestLanternStoryRes, OnGetLanternStory );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_RequestLanternStoryFail, OnGetLanternStoryFail );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_GetFriendContactInfoResult, OnGetFriendContactInfoResult );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_GiveVitToFriendResult, OnGiveVitToFriendResult );
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_GetVitFromFrined, OnGetVitFromFrined );
	}

	#endregion

	#region -------  Event Function  -------

	/// <summary>
	/// 点击日志
	/// </summary>
	void OnClickBook() 
	{
		// OnClickBook: blocking goes on and the exit buttons hide, then the book opens with
		// ShowWholeUI as its callback. Without a LanternScene, nothing changes.
		if(null != CSceneBehaviour.Current)
		{
			LanternScene lanternScene = CSceneBehaviour.Current.GetComponent<LanternScene>();
			
			if(null != lanternScene)
			{
				m_GoBlocking.SetActive(true);
				m_GoMainExistBtn.SetActive(false);
				m_BtnMsgOpenBook.enabled = false;
				
				lanternScene.OpenMagicBook( ShowWholeUI );
			}
		}
	}

	/// <summary>
	/// 点击主线按钮
	/// </summary>
	void OnClickMainPlotBtn()
	{
		// The stage list is only requested here; the switch to the section screen happens in
		// OnGetMainStageList when the reply arrives.
		m_bIsMainPlot = true;
		LanternData.m_HasNewMainStage = false;
		LanternData.m_IsChooseMainPlot 		= m_bIsMainPlot;
		LanternData.m_IsChooseThemedPlot 	= !m_bIsMainPlot;

		GameMsg_C2S_RequestMainStageList msg = new GameMsg_C2S_RequestMainStageList();
		NetworkMgr.SendMsg( msg );
		MsgWaitControl.StartWaiting( new GameMsgType[]{ GameMsgType.MSG_S2C_RequestMainStageListRes } );
	}

	/// <summary>
	/// 点击主题活动
	/// </summary>
	void OnClickThemedAreaBtn()
	{
		// This mirrors the main-plot button. The two choice flags are always set to opposite
		// values.
		m_bIsMainPlot = false;
		LanternData.m_HasNewThemedStage = false;
		LanternData.m_IsChooseMainPlot 		= m_bIsMainPlot;
		LanternData.m_IsChooseThemedPlot 	= !m_bIsMainPlot;

		GameMsg_C2S_RequestThemedStageList msg = new GameMsg_C2S_RequestThemedStageList();
		NetworkMgr.SendMsg( msg );
		MsgWaitControl.StartWaiting( new GameMsgType[]{ GameMsgType.MSG_S2C_RequestThemedStageListRes } );
	}

	// 排行榜按钮
	void OnClickLanternBoardBtn()
	{
		// Activated before its init call, so the board runs on an active object; ShowWholeUI hides
		// it again.
		m_LanternBoard.gameObject.SetActive(true);
		m_LanternBoard.InitLanternBoard();
	}
	// 消息按钮
	void OnClickLanternNewsBtn()
	{
		m_LanternNews.gameObject.SetActive(true);
		m_LanternNews.InitLanternNews();
	}

	// 点击返回按钮
	void OnClickBackBtn()
	{
		// Clearing both flags makes the next OnShowWnd start on the main screen. The four fade
		// types plus showMainUI true end in ShowMainUI.
		LanternData.m_IsChooseMainPlot = false;
		LanternData.m_IsChooseThemedPlot = false;

		List<LanternTweenAlphaType> typeList = new List<LanternTweenAlphaType>();
		typeList.Add(LanternTweenAlphaType.PictureUI);
		typeList.Add(LanternTweenAlphaType.PictureList);
		typeList.Add(LanternTweenAlphaType.SectionUI);
		typeList.Add(LanternTweenAlphaType.SectionList);
		DoFadeOutToSection(typeList, true);

		GameMsg_C2S_GetFriendContactInfo msg = new GameMsg_C2S_GetFriendContactInfo();
		NetworkMgr.SendMsg( msg );
		MsgWaitControl.StartWaiting( GameMsgType.MSG_S2C_GetFriendContactInfoResult );
	}

	// 回归正常世界
	void OnClickBackToWorld()
	{
		// Picture and lantern data are cleared before the world-return coroutine starts on the
		// shared MainCoroutine object.
		if(null != m_PictureList)
		{
			m_PictureList.ClearPictureList();
		}

		LanternData.m_IsChooseMainPlot = false;
		LanternData.m_IsChooseThemedPlot = false;

		LanternData.ClearLanternData();
		BackToWorldData backToWorldData = new BackToWorldData();

		MainCoroutine.mainCoroutine.StartCoroutine( MainLogic.BackToWorld( UIFlag.UI_World, backToWorldData ) );
	}

	#endregion

	#region -------  Private Function  -------

	// 显示图谱
	void ShowPictureList()
	{
		if(null == m_PictureList)
		{
			// The list is created at the prefab's pose. If the scene has a stand position, it is
			// parented to the first player position, offset -170 on the local x axis, with
			// identity rotation and unit scale; otherwise it keeps the world pose.
			GameObject goPictureList = (GameObject) Instantiate( m_GoShowPicturePrefab, m_GoShowPicturePrefab.transform.position, m_GoShowPicturePrefab.transform.rotation );
			
			if(null != goPictureList)
			{
				if(null != CSceneBehaviour.Current)
				{
					var positonTan = CSceneBehaviour.Current.StandPlayerPosition;
					
					// The length check protects index 0 of the stand array only.
					// m_PlayerPosition[0] is indexed without a check.
					if(positonTan.Length>0 && null != positonTan[ 0 ])
					{
						goPictureList.transform.parent = positonTan[ 0 ].m_PlayerPosition[ 0 ];
						goPictureList.transform.localPosition = new Vector3(-170,0,0);
						goPictureList.transform.localRotation = Quaternion.identity;
						goPictureList.transform.localScale = Vector3.one;
					}
				}
				
				m_PictureList = goPictureList.GetComponent<LanternPictureList>();
			}
		}
		
		if(null != m_PictureList)
		{ 
			m_PictureList.gameObject.SetActive(true);
			// InitPictureList runs on every show, including when an existing list is reused.
			m_PictureList.InitPictureList( LanternData.m_ListTotlePicName );
		}
		else
		{
			Debug.LogError("Lantern Picture List not Exsit !");
		}
	}

	/// <summary>
	/// Copies the world position and rotation of the first stand position, then moves the object's
	/// layers from UI to Scene_UI through CommonFunc.SetLayer.
	/// </summary>
	void SetTransformToScene( Transform trans)
	{
		if(null != trans && null != CSceneBehaviour.Current)
		{
			var positonTan = CSceneBehaviour.Current.StandPlayerPosition;
			
			if(positonTan.Length>0 && null != positonTan[ 0 ])
			{
				trans.position = positonTan[ 0 ].m_PlayerPosition[ 0 ].position;
				trans.rotation = positonTan[ 0 ].m_PlayerPosition[ 0 ].rotation;
				CommonFunc.SetLayer( trans.gameObject, GameLayer.Scene_UI, true, GameLayer.UI);
			}
		}
	}

	void ShowWholeUI()
	{
		SetTransformToScene( m_TransMainUI );
		SetTransformToScene( m_TransSectionUI );

		m_LanternBoard.gameObject.SetActive(false);
		m_LanternNews.gameObject.SetActive(false);

		// Both UI roots are placed before ShowMainUI, so the picture list and covers appear at the
		// scene position.
		ShowMainUI();
	}

	// 显示主界面
	void ShowMainUI()
	{
		ShowPictureList();

		m_GoMainCover.SetActive(true);
		m_GoMainExistBtn.SetActive(true);
		m_GoBlocking.SetActive(false);
		m_LanternInfo.InitToHide();

		// The section list is cleared only when it is active, which matches the check in
		// OnHideWnd.
		if(m_LanternSection.gameObject.activeSelf)
		{
			m_LanternSection.ClearSectionList();
			m_LanternSection.gameObject.SetActive(false);
		}

		m_SpriteNewMainPlot.gameObject.SetActive(LanternData.m_HasNewMainStage);
		m_SpriteNewThemed.gameObject.SetActive(LanternData.m_HasNewThemedStage);

		if(null != CSceneBehaviour.Current)
		{
			LanternScene lanternScene = CSceneBehaviour.Current.GetComponent<LanternScene>();
			
			if(null != lanternScene)
			{
				// ShowMainUI and ShowSection both end the fade through FinishTweenAlphaFadeOut,
				// because each runs as the callback of DoTweenAlphaFadeOut.
				lanternScene.FinishTweenAlphaFadeOut( );
			}
		}
	}

	// 显示关卡列表
	void ShowSection()
	{
		// Writing the flags back lets OnShowWnd restore this same list on re-entry.
		LanternData.m_IsChooseMainPlot 		= m_bIsMainPlot;
		LanternData.m_IsChooseThemedPlot 	= !m_bIsMainPlot;

		m_GoMainCover.SetActive(false);
		m_GoMainExistBtn.SetActive(false);
		m_GoBlocking.SetActive(false);

		m_LanternInfo.InitLanternInfo( m_bIsMainPlot );

		if(null != m_PictureList)
		{
			m_PictureList.gameObject.SetActive(false);
		}

		m_LanternSection.gameObject.SetActive(true);
		// The picture list is hidden just above but still passed to the section, and it may be
		// null.
		m_LanternSection.InitSectionList( m_bIsMainPlot, m_PictureList );

		if(null != CSceneBehaviour.Current)
		{
			LanternScene lanternScene = CSceneBehaviour.Current.GetComponent<LanternScene>();
			
			if(null != lanternScene)
			{
				lanternScene.FinishTweenAlphaFadeOut( );
			}
		}
	}

	/// <summary>
	/// showMainUI true plays "PreviousPage" and then ShowMainUI; false plays "NextPage" and then
	/// ShowSection. Without a scene or LanternScene, blocking stays on and no callback runs.
	/// </summary>
	void DoFadeOutToSection( List<LanternTweenAlphaType> typeList, bool showMainUI )
	{
		m_GoBlocking.SetActive(true);
		m_GoMainExistBtn.SetActive(false);

		if(null != CSceneBehaviour.Current)
		{
			LanternScene lanternScene = CSceneBehaviour.Current.GetComponent<LanternScene>();

			if(null != lanternScene)
			{
				if(showMainUI)
				{
					lanternScene.DoTweenAlphaFadeOut( typeList, "PreviousPage", ShowMainUI );
				}
				else
				{
					lanternScene.DoTweenAlphaFadeOut( typeList, "NextPage", ShowSection );
				}
			}
		}
	}
	#region -------  Response from Net  -------
	
	void OnGetFriendContactInfoResult( GameMsgBase msg )
	{
		// Each reply reactivates and reinitialises the friend control; m_bReadyShow is only ever
		// switched to true.
		m_VitControl.gameObject.SetActive(true);
		m_VitControl.InitControl();

		if(!m_bReadyShow)
		{
			m_bReadyShow = true;
		}
	}

	void OnGiveVitToFriendResult( GameMsgBase msg )
	{
		GameMsg_S2C_GiveVitToFriendResult netMsg = msg as GameMsg_S2C_GiveVitToFriendResult;
		
		if( null != netMsg )
		{
			m_VitControl.OnGiveVitToFriendResult( netMsg.m_SendFailIdList );
		}
	}

	void OnGetVitFromFrined( GameMsgBase msg )
	{
		GameMsg_S2C_GetVitFromFrined netMsg = msg as GameMsg_S2C_GetVitFromFrined;
		
		if( null != netMsg )
		{
			// After accepting stamina from friends, the crystal display in the info panel is
			// refreshed.
			m_VitControl.OnGetVitFromFrined( netMsg.m_AcceptFailIdDic );
			m_LanternInfo.SetCrystalInfo();
		}
	}

	// 主线列表
	void OnGetMainStageList( GameMsgBase msg )
	{
		// An empty main list only logs, so the screen stays on the main cover. The themed handler
		// has no such check.
		if(LanternData.m_InstanceZoneList.Count == 0)
		{
			Debug.Log( "Main Stage List Count = 0");
		}
		else
		{
			List<LanternTweenAlphaType> typeList = new List<LanternTweenAlphaType>();
			typeList.Add(LanternTweenAlphaType.PictureUI);
			typeList.Add(LanternTweenAlphaType.PictureList);
			typeList.Add(LanternTweenAlphaType.MainCoverUI);
			DoFadeOutToSection(typeList, false);
		}
	}

	// 主题活动
	void OnGetThemedStageList( GameMsgBase msg )
	{
		List<LanternTweenAlphaType> typeList;

		// Uses the same three fade types as the main-plot reply, so both lists open through the
		// same section transition.
		List<LanternTweenAlphaType> tempTypeList = new List<LanternTweenAlphaType>();
		tempTypeList.Add(LanternTweenAlphaType.PictureUI);
		tempTypeList.Add(LanternTweenAlphaType.PictureList);
		tempTypeList.Add(LanternTweenAlphaType.MainCoverUI);
		typeList = tempTypeList;

		DoFadeOutToSection(typeList, false);
	}

	// 得到关卡详情消息
	void OnGetInstanceZoneInfo( GameMsgBase msg )
	{
		// 弹出关卡准备界面
		LanternZoneWndParam wndParam = new LanternZoneWndParam();
		// Enter type 0 with auto start off opens the zone preparation window on the current stage
		// index from LanternData.
		wndParam.m_EnterZoneType = 0;
		wndParam.m_CurStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
		wndParam.m_NextStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
		wndParam.m_AutoStart = false;
		UIMgr.ShowUISync(UIFlag.UI_LanternZone, wndParam );
	}

	// 得到关卡详情失败消息
	void OnGetInstanceZoneInfoFail( GameMsgBase msg )
	{
		GameMsg_S2C_SendInstanceZoneInfoFail netMsg = msg as GameMsg_S2C_SendInstanceZoneInfoFail;
		// The server sends an error key; SystemTips turns it into the text shown in an OK box.
		string strContent = SystemTips.GetTipsContent( netMsg.m_strError );
		TipsBoxMgr.ShowOKTipsBox(strContent, null);
	}
	
	// 接受剧情请求
	void OnGetLanternStory( GameMsgBase msg )
	{
		GameMsg_S2C_RequestLanternStoryRes netMsg = msg as GameMsg_S2C_RequestLanternStoryRes;

		LanternStroyWndParam wndParam = new LanternStroyWndParam();
		wndParam.m_StroyType = netMsg.m_StoryType;
		wndParam.m_ZoneID = netMsg.m_ZoneID;
		wndParam.m_StageID = netMsg.m_StageID;
		// m_UIFrom passes this window to the story window.
		wndParam.m_UIFrom = this;
		LanternZoneWndParam zoneParam = new LanternZoneWndParam();
		zoneParam.m_CurStage = netMsg.m_StageID;
		zoneParam.m_NextStage = netMsg.m_StageID;

		// 如果是第一话剧情， 添加信息到剧情结束剧情类型当中
		if(netMsg.m_StoryType == (byte)LanternFrom.NewZoneWalk)
		{
			zoneParam.m_EnterZoneType = (byte)LanternFrom.NewZoneWalk;
			zoneParam.m_AutoStart = true;
		}
		
		wndParam.m_Param = zoneParam;

		// All open UI is destroyed before the story window is shown synchronously.
		UIMgr.DestoryAllUI();
		UIMgr.ShowUISync( UIFlag.UI_LanternStory, wndParam);
	}

	void OnGetLanternStoryFail( GameMsgBase msg )
	{
		GameMsg_S2C_RequestLanternStoryFail netMsg = msg as GameMsg_S2C_RequestLanternStoryFail;

		// 神阿托夫剧情info请求
		if( (LanternFrom) netMsg.m_StoryType == LanternFrom.StarDustLetter )
		{
			LanternData.m_StarDustStroy = false;
			m_LanternInfo.SendMessage( "OnClickDustBtn", SendMessageOptions.DontRequireReceiver );
		}
		else if( (LanternFrom) netMsg.m_StoryType == LanternFrom.EnterZone )
		{
			// 再次去请求关卡info
			GameMsg_C2S_RequestInstanceZoneInfo instanceValue = new GameMsg_C2S_RequestInstanceZoneInfo();
			// An EnterZone failure re-requests zone info for the stored plot choice and zone, then
			// waits for either the success or the fail reply.
			instanceValue.m_IsMainStage = LanternData.m_IsChooseMainPlot;
			instanceValue.m_ZoneIndex = LanternData.m_ChoosedZone;
			
			NetworkMgr.SendMsg(instanceValue);
			MsgWaitControl.StartWaiting( new GameMsgType[]{ GameMsgType.MSG_S2C_SendInstanceZoneInfo, GameMsgType.MSG_S2C_SendInstanceZoneInfoFail} );
		}
	}
	#endregion
	#endregion
}
