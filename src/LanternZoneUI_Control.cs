/*
 * Zone window. On show it reads LanternZoneWndParam, fills the zone name and stage page list, then
 * either plays the stage effect or requests stage info, depending on how the zone was entered.
 * RequestStageInfo asks for a stage story when the stage has one, and for stage info otherwise. A
 * failed story request of type 3 falls back to the stage-info request. Handlers registered in
 * Start show stage info, sweep rewards or error tips. Return clears the current zone and stage
 * data before hiding.
 */
using UnityEngine;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Logic.Tips;

public class LanternZoneUI_Control : UIWnd {
	[SerializeField]
	private UILabel						m_ZoneName = null;
	[SerializeField]
	private LanternZone_StageInfo		m_StageInfo = null;
	[SerializeField]
	private LanternZone_StagePageList	m_StagePageList = null;
	[SerializeField]
	private LanternZone_SweepReward		m_SweepReward = null;
	private LanternZoneWndParam m_WndParam = null;


	/// <summary>
	/// Both panels are hidden on every show, so each appears only after its server reply arrives.
	/// Without ExData the previous parameters stay and InitZoneInfo is skipped, so ReadyShow is not
	/// set.
	/// </summary>
	public override void OnShowWnd(WndData wndData)
	{
		m_StageInfo.gameObject.SetActive(false);
		m_SweepReward.gameObject.SetActive(false);
		if(null != wndData && null != wndData.ExData)
		{
			m_WndParam = (LanternZoneWndParam)wndData.ExData;
			InitZoneInfo();
		}
	}

	public override void OnHideWnd()
	{
		base.OnHideWnd();
	}

	// Use this for initialization
	void Start () {
		// These route replies to the story, stage-info and sweep requests into the handlers below.
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SendZoneStageInfo, OnGetZoneStageInfo);
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SendZoneStageInfoFail, OnGetZoneStageInfoFail);
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestLanternStoryFail, OnGetLanternStoryFail);
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_EnterStageFail, OnEnterStageFail);
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_QuickFinishParcloseSuc, OnQuickFinishParcloseSucess);
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_QuickFinishParcloseFail, OnQuickFinishParcloseFail);
	}

	/// <summary>
	/// An unknown stage index sends nothing. Story type 3 is the value OnGetLanternStoryFail checks
	/// before falling back. The zone field is filled only when current zone info exists.
	/// </summary>
	public void RequestStageInfo()
	{
		LanternZoneStageBriefInfo stageInfo = LanternData.GetStageBriefInfoByIndex(LanternData.m_ChoosedStage);
		if(null != stageInfo)
		{
			if(stageInfo.m_HasStory)
			{
				GameMsg_C2S_RequestLanternStory sendMsg = new GameMsg_C2S_RequestLanternStory();
				sendMsg.m_StoryType = (byte)3;
				sendMsg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
				if(null != LanternData.m_CurZoneInfo)
				{
					sendMsg.m_ZoneID = LanternData.m_CurZoneInfo.m_ZoneIndex;
				}
				sendMsg.m_StageID = LanternData.m_ChoosedStage;
				NetworkMgr.SendMsg(sendMsg);
				MsgWaitControl.StartWaiting(new GameMsgType[]{ GameMsgType.MSG_S2C_RequestLanternStoryRes,
															   GameMsgType.MSG_S2C_RequestLanternStoryFail});
			}
			else
			{
				GameMsg_C2S_RequestZoneStageInfo sendMsg = new GameMsg_C2S_RequestZoneStageInfo();
				sendMsg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
				if(null != LanternData.m_CurZoneInfo)
				{
					sendMsg.m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex;
				}
				sendMsg.m_StageIndex = LanternData.m_ChoosedStage;
				NetworkMgr.SendMsg(sendMsg);
				MsgWaitControl.StartWaiting(new GameMsgType[]{ GameMsgType.MSG_S2C_SendZoneStageInfo, GameMsgType.MSG_S2C_SendZoneStageInfoFail});
			}
		}
		
		
	}
	/// <summary>
	/// m_CurZoneInfo is read without a null check, so it must be set before the window is shown.
	/// Door and activity entries play the stage effect. Click-image entries store the chosen stage
	/// first, because RequestStageInfo reads it. Any other type does neither, but ReadyShow is set
	/// in every case.
	/// </summary>
	private void InitZoneInfo()
	{
		m_ZoneName.text = LanternData.m_CurZoneInfo.m_ZoneName;
		m_StagePageList.InitStagePageList(m_WndParam.m_CurStage, m_WndParam);
		if(m_WndParam.m_EnterZoneType == (byte)GTGlobal.EnterZoneType.E_ENTER_ZONE_ENTER_DOOR||
		   m_WndParam.m_EnterZoneType == (byte)GTGlobal.EnterZoneType.E_ENTER_ZONE_ACTIVITY)
		{
			m_StagePageList.ShowStageEffect(m_WndParam.m_StarCount, m_WndParam.m_CurStage, m_WndParam.m_NextStage, m_WndParam.m_AutoStart);
		}
		else if(m_WndParam.m_EnterZoneType == (byte)GTGlobal.EnterZoneType.E_ENTER_ZONE_CLICKIMG)
		{
			LanternData.m_ChoosedStage = m_WndParam.m_CurStage;
			RequestStageInfo();
		}
		
		ReadyShow = true;
	}

	
	/// <summary>
	/// Clearing the shared current stage and zone makes the next opening work from fresh data.
	/// </summary>
	private void OnClickReturnBtn()
	{
		m_StagePageList.ReleaseBackgrounds();
		LanternData.m_CurStageInfo = null;
		LanternData.m_CurZoneInfo = null;
		UIMgr.HideUI(UIID);
	}


	private void OnGetZoneStageInfo(GameMsgBase msg)
	{
		m_StageInfo.gameObject.SetActive(true);
		m_StageInfo.InitStageInfo();
	}

	/// <summary>
	/// The server's error string is used as the tips key.
	/// </summary>
	private void OnGetZoneStageInfoFail(GameMsgBase msg)
	{
		GameMsg_S2C_SendZoneStageInfoFail resultMsg = (GameMsg_S2C_SendZoneStageInfoFail)msg;
		string tipsContent = SystemTips.GetTipsContent(resultMsg.m_strError);
		TipsBoxMgr.ShowOKTipsBox(tipsContent);
	}

	private void OnGetLanternStoryFail(GameMsgBase msg)
	{
		GameMsg_S2C_RequestLanternStoryFail resultMsg = (GameMsg_S2C_RequestLanternStoryFail)msg;
		if(resultMsg.m_StoryType == 3)
		{//关卡简介
			GameMsg_C2S_RequestZoneStageInfo sendMsg = new GameMsg_C2S_RequestZoneStageInfo();
			sendMsg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
			if(null != LanternData.m_CurZoneInfo)
			{
				sendMsg.m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex;
			}
			sendMsg.m_StageIndex = LanternData.m_ChoosedStage;
			NetworkMgr.SendMsg(sendMsg);
			MsgWaitControl.StartWaiting(new GameMsgType[]{GameMsgType.MSG_S2C_SendZoneStageInfo, GameMsgType.MSG_S2C_SendZoneStageInfoFail});
		}
	}

	/// <summary>
	/// Sweep-count errors are not shown here.
	/// </summary>
	private void OnEnterStageFail(GameMsgBase msg)
	{
		GameMsg_S2C_EnterStageFail resultMsg = (GameMsg_S2C_EnterStageFail)msg;
		if(resultMsg.m_ErrorType != (ushort)ENetResultCode.NET_RESULT_SWEEP_COUNT)
		{
			string tipsContent = SystemTips.GetTipsContent(resultMsg.m_strError);
			TipsBoxMgr.ShowOKTipsBox(tipsContent);
		}

	}

	/// <summary>
	/// Shows the reward panel filled from the message and updates the sweep state on the stage
	/// info.
	/// </summary>
	private void OnQuickFinishParcloseSucess(GameMsgBase msg)
	{
		GameMsg_S2C_QuickFinishParcloseSuc resultMsg = (GameMsg_S2C_QuickFinishParcloseSuc)msg;
		if(null != resultMsg)
		{
			m_SweepReward.gameObject.SetActive(true);
			m_SweepReward.RefreshRewardList(resultMsg);
			m_StageInfo.RefreshStageSweep();
		}
	}

	/// <summary>
	/// The tips key is built by appending the error number, so error 2 reads
	/// "LanternZone_SweepError2".
	/// </summary>
	private void OnQuickFinishParcloseFail(GameMsgBase msg)
	{
		GameMsg_S2C_QuickFinishParcloseFail resultMsg = (GameMsg_S2C_QuickFinishParcloseFail)msg;
		if(null != resultMsg)
		{
			string tipsContent = SystemTips.GetTipsContent("LanternZone_SweepError" + resultMsg.m_nError);
			TipsBoxMgr.ShowOKTipsBox(tipsContent);
		}
	}
}
