/*
 * Drives the shortcut buttons in the world UI, making each one swing and show a tip label when its
 * feature needs attention. Server messages registered in Start and client events registered while
 * enabled each re-run the effect method for their feature, which reads that feature's data store
 * and sets the button's animation and label. When the zone changes, InitShortCut shows the button
 * grid only in the main zone and then refreshes the buttons, hiding those whose feature is closed
 * or switched off. The OnClick handlers open the matching UI, with the magic array first waiting
 * for its config reply.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.Activeness;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.MagicArray;
using LoveDance.Client.Logic.Quest;
using LoveDance.Client.Logic.Signin;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.MagicArray;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Network.VIP;
using UnityEngine;

public class WorldUI_ShortCut : NetMonoBehaviour
{
	/// <summary>
	/// Parent of the buttons; hidden in the square and activity zones and repositioned after
	/// buttons are toggled.
	/// </summary>
	[SerializeField] private UIGrid m_AniCtrlsGrid;
	[SerializeField] private SwingAnimation_Control m_ActivenessAniCtrl;
	[SerializeField] private SwingAnimation_Control m_SigninAniCtrl;
	[SerializeField] private SwingAnimation_Control m_MagicArrayAniCtrl;
	[SerializeField] private SwingAnimation_Control m_VipAniCtrl;
	[SerializeField] private SwingAnimation_Control m_FresherRewardAniCtrl;         // 新手奖励--记录美好瞬间
	[SerializeField] private SwingAnimation_Control m_FresherQuestAniCtrl;          // 泡泡追梦-新手任务--探索他人房间（正式是：探索他人房间）
	/// <summary>
	/// Shown when no free magic array call is available and hidden when one is, the reverse of the
	/// swing.
	/// </summary>
	[SerializeField] private UISprite m_SpriteNew;
	
	/// <summary>
	/// Several message types share one handler because each of them can change the state that
	/// handler reads; the handlers ignore the message body and reread the data stores.
	/// </summary>
	private void Start()
	{
		// 每日活跃
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActivenessDataRes, OnRefreshActivenessEffect);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActivenessRewardRes, OnRefreshActivenessEffect);

		// 每日签到
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCheckInInfoResult, OnRefreshSigninEffect);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CheckInSuc, OnRefreshSigninEffect);

		// VIP
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateVIPInfo, OnRefreshVipEffect);

		// 新手奖励（记录美好瞬间）
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FresherActivityRefreshActivityState, OnRefreshFresherRewardEffect);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FresherActivityRefreshAdvanceBonusDay, OnRefreshFresherRewardEffect);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FresherActivityCanReceivedBoard, OnRefreshFresherRewardEffect);
		
		// 泡泡追梦-新手任务--探索他人房间（正式是：探索他人房间）
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendFresherQuest, OnRefreshFresherQuestEffect);	//获取界面状态
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BeginnerQuest_Update_Quest_State, OnRefreshFresherQuestEffect);//任务状态变化
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FinishAllBeginnerQuest, OnRefreshFresherQuestEffect);		//全部完成

		// 魔法阵
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeFreeCallMagicArray, OnNoticeFreeCall);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncMagicArrayConfig, OnSyncMagicArrayConfig);
	}

	/// <summary>
	/// Each listener added here has a matching removal in OnDisableEx; the raw string
	/// "HAS_OPEN_ACTIVENESS" must match on both sides.
	/// </summary>
	public override void OnEnableEx()
	{
		
		Messenger.AddListener(ClientEvent.FIRST_OPEN_VIP, VIPEffect);
		Messenger.AddListener("HAS_OPEN_ACTIVENESS", ActivenessEffect);
		Messenger.AddListener(ClientEvent.WORLD_ZONE_CHANGE_BEFORE_ANIMATION, InitShortCut);
		
	}

	public override void OnDisableEx()
	{

		Messenger.RemoveListener(ClientEvent.FIRST_OPEN_VIP, VIPEffect);
		Messenger.RemoveListener("HAS_OPEN_ACTIVENESS", ActivenessEffect);
		Messenger.RemoveListener(ClientEvent.WORLD_ZONE_CHANGE_BEFORE_ANIMATION, InitShortCut);
	}

	/// <summary>
	/// Does nothing without a current scene holding a WorldScene, and a zone other than the three
	/// cases leaves the grid as it was.
	/// </summary>
	public void InitShortCut()
	{
		if (CSceneBehaviour.Current != null)
		{
			WorldScene worldScene = CSceneBehaviour.Current.GetComponent<WorldScene>();
			if (worldScene != null)
			{
				EWorldSceneZone type = worldScene.GetCurZone();
				switch (type)
				{
					case EWorldSceneZone.Zone_Square:
						m_AniCtrlsGrid.gameObject.SetActive(false);
						break;
					case EWorldSceneZone.Zone_Activity:
						m_AniCtrlsGrid.gameObject.SetActive(false);
						break;
					case EWorldSceneZone.Zone_Main:
						m_AniCtrlsGrid.gameObject.SetActive(true);
						RefreshShortCutArea();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Activeness, sign-in and VIP buttons are refreshed but never hidden here; the other three are
	/// shown only when their feature is open. Reposition comes last so the grid is laid out after
	/// every SetActive.
	/// </summary>
	private void RefreshShortCutArea()
	{
		int disappearCount = 0;
		ActivenessEffect();
		SigninEffect();
		VIPEffect();
		
		// The null check must come first because m_bIsOpen is read from the same object.
		if(AllActivityData.m_FresherRewardDataInfo != null && AllActivityData.m_FresherRewardDataInfo.m_bIsOpen)
		{
			m_FresherRewardAniCtrl.gameObject.SetActive(true);
			FresherRewardEffect();
		}
		else
		{
			m_FresherRewardAniCtrl.gameObject.SetActive(false);
			disappearCount++;
		}
		
		if(FresherQuestData.m_bIsOpen)
		{
			m_FresherQuestAniCtrl.gameObject.SetActive(true);
			FresherQuestEffect();
		}
		else
		{
			m_FresherQuestAniCtrl.gameObject.SetActive(false);
			disappearCount++;
		}
		
		// The magic array button follows the server function switch, the same check
		// OnClickMagicArrayBtn makes before sending a request.
		if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicArray))
		{
			m_MagicArrayAniCtrl.gameObject.SetActive(true);
			MagicArrayEffect();
		}
		else
		{
			m_MagicArrayAniCtrl.gameObject.SetActive(false);
			disappearCount++;
		}
		
		m_AniCtrlsGrid.Reposition();
	}

	#region 红点更新逻辑

	private void OnRefreshActivenessEffect(GameMsgBase msg)
	{
		ActivenessEffect();
	}

	private void OnRefreshSigninEffect(GameMsgBase msg)
	{
		SigninEffect();
	}

	private void OnRefreshVipEffect(GameMsgBase msg)
	{
		VIPEffect();
	}

	private void OnRefreshFresherRewardEffect(GameMsgBase msg)
	{
		FresherRewardEffect();
	}

	private void OnRefreshFresherQuestEffect(GameMsgBase msg)
	{
		FresherQuestEffect();
	}

	private void OnNoticeFreeCall(GameMsgBase msg)
	{
		MagicArrayEffect();
	}

	/// <summary>
	/// This config reply is the one OnClickMagicArrayBtn waits for, so its arrival opens the magic
	/// array UI over the world UI.
	/// </summary>
	private void OnSyncMagicArrayConfig(GameMsgBase msg)
	{
		UIMgr.ShowUISync(UIFlag.UI_MagicArray, UIFlag.UI_World, UIFlag.UI_World);
	}
	/// <summary>
	/// A reward is claimable when DayActiveness has reached its MinActiveness and it has not been
	/// received. With DayActiveness 60 and rewards at 30 (received), 50 and 80, count is 1, so the
	/// label reads "1" and the button swings. With nothing to claim, a blank label still swings
	/// while HasOpenActiveness is false and DayActiveness is below TotalActiveness; a null rewards
	/// list only logs and leaves the button as it was.
	/// </summary>
	private void ActivenessEffect()
	{
		int count = 0;
		bool canActiveness = ActivenessData.DayActiveness < ActivenessData.TotalActiveness;
		var rewardsList = ActivenessData.GetActivenessRewardsList();

		if (rewardsList != null)
		{
			for (int i = 0; i < rewardsList.Count; i++)
			{
				ActivenessRewardInfo rewardInfo = rewardsList[i];
				if (ActivenessData.DayActiveness >= rewardInfo.MinActiveness && !rewardInfo.Recived)
				{
					count++;
				}
			}

			if (count > 0)
			{
				m_ActivenessAniCtrl.ShowTipLabel(count.ToString());
				m_ActivenessAniCtrl.PlaySwingAni();
			}
			else if (!ActivenessData.HasOpenActiveness && canActiveness)
			{
				m_ActivenessAniCtrl.ShowTipLabel(string.Empty);
				m_ActivenessAniCtrl.PlaySwingAni();
			}
			else
			{
				m_ActivenessAniCtrl.HideTipLabel();
				m_ActivenessAniCtrl.StopSwingAni();
			}
		}
		else
		{
			Debug.LogError("WorldUI_ShortCut.ActivenessEffect.rewardsList can not be null");
		}
	}

	private void SigninEffect()
	{
		if (SigninData.NeedToSign())
		{
			m_SigninAniCtrl.ShowTipLabel(string.Empty);
			m_SigninAniCtrl.PlaySwingAni();
		}
		else
		{
			m_SigninAniCtrl.HideTipLabel();
			m_SigninAniCtrl.StopSwingAni();
		}
	}
	
	/// <summary>
	/// A valid VIP swings with label "1" only while growth can be collected; an invalid VIP swings
	/// with a blank label until HasOpenVIP is true, and FIRST_OPEN_VIP re-runs this. A null VIPInfo
	/// only logs.
	/// </summary>
	private void VIPEffect()
	{
		CVIPInfo vipInfo = VIPData.Instance.VIPInfo;

		if (vipInfo != null)
		{
			if (vipInfo.m_bValid)
			{
				if (vipInfo.m_bCanGetGrowth)
				{
					m_VipAniCtrl.ShowTipLabel("1");
					m_VipAniCtrl.PlaySwingAni();
				}
				else
				{
					m_VipAniCtrl.HideTipLabel();
					m_VipAniCtrl.StopSwingAni();
				}
			}
			else if (!VIPData.HasOpenVIP)
			{
				m_VipAniCtrl.ShowTipLabel(string.Empty);
				m_VipAniCtrl.PlaySwingAni();
			}
			else
			{
				m_VipAniCtrl.HideTipLabel();
				m_VipAniCtrl.StopSwingAni();
			}
		}
		else
		{
			Debug.LogError("WorldUI_Control.VIPEffect.vipInfo can not be null");
		}
	}

	// 记录美好瞬间（新手奖励）
	private void FresherRewardEffect()
	{
		FresherRewardData data = AllActivityData.m_FresherRewardDataInfo;
		if (data != null)
		{
			ushort count = data.UnReceivedFresherRewardCount();
			if (count > 0)
			{
				m_FresherRewardAniCtrl.ShowTipLabel(count.ToString());
				m_FresherRewardAniCtrl.PlaySwingAni();
			}
			else
			{
				m_FresherRewardAniCtrl.HideTipLabel();
				m_FresherRewardAniCtrl.StopSwingAni();
			}
		}
		else
		{
			Debug.LogError("WorldUI_ShortCut.FresherRewardEffect.data can not be null");
		}
	}

	// 泡泡追梦-新手任务--探索他人房间（正式是：探索他人房间）
	private void FresherQuestEffect()
	{
		int count = FresherQuestData.GetUnAwardCount();
		if (count > 0)
		{
			m_FresherQuestAniCtrl.ShowTipLabel(count.ToString());
			m_FresherQuestAniCtrl.PlaySwingAni();
		}
		else if (FresherQuestData.HasDoingCur())
		{
			m_FresherQuestAniCtrl.ShowTipLabel(string.Empty);
			m_FresherQuestAniCtrl.PlaySwingAni();
		}
		else
		{
			m_FresherQuestAniCtrl.HideTipLabel();
			m_FresherQuestAniCtrl.StopSwingAni();
		}
	}

	// 魔法阵
	private void MagicArrayEffect()
	{
		if (MagicArrayData.HasFreeCall())
		{
			m_MagicArrayAniCtrl.PlaySwingAni();
			m_MagicArrayAniCtrl.ShowTipLabel(string.Empty);
			m_SpriteNew.gameObject.SetActive(false);
		}
		else
		{
			m_MagicArrayAniCtrl.StopSwingAni();
			m_MagicArrayAniCtrl.HideTipLabel();
			m_SpriteNew.gameObject.SetActive(true);
		}
	}
	#endregion

	private void OnClickActivenessBtn()
	{
		UIMgr.ShowUISync(UIFlag.UI_Activeness, null);
	}

	/// <summary>
	/// The sign-in UI is opened through the scene's InBuilding coroutine, run on
	/// UICoroutine.uiCoroutine rather than this component, so it is tied to that object's lifetime.
	/// </summary>
	private void OnClickSigninBtn()
	{
		if (CSceneBehaviour.Current != null)
		{
			WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
			if (worldScene != null)
			{
				UICoroutine.uiCoroutine.StartCoroutine(worldScene.InBuilding(UIFlag.UI_Signin, UIFlag.UI_World));
			}
			else
			{
				Debug.LogError("WorldUI_ShortCut.OnClickSigninBtn.worldScene can not be null");
			}
		}
		else
		{
			Debug.LogError("WorldUI_ShortCut.OnClickSigninBtn.CSceneBehaviour.Current can not be null");
		}
	}

	private void OnClickVipBtn()
	{
		UIMgr.ShowUISync(UIFlag.UI_VIP, null);
	}

	private void OnClickFresherRewardBtn()
	{
		UIMgr.ShowUISync(UIFlag.UI_FresherReward, null);
	}

	private void OnClickFresherQuestBtn()
	{
		UIMgr.ShowUISync(UIFlag.UI_FresherQuest, null);
	}

	/// <summary>
	/// Sends the config request only while the function switch is on and starts waiting on the sync
	/// reply, which OnSyncMagicArrayConfig turns into the UI opening.
	/// </summary>
	private void OnClickMagicArrayBtn()
	{
		if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicArray))
		{
			GameMsg_C2S_RequestMagicArrayConfig GMmag = new GameMsg_C2S_RequestMagicArrayConfig();
			NetworkMgr.SendMsg(GMmag);
			MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SyncMagicArrayConfig);
		}
	}
}
