/*
 * Shows the result screen at the end of a lantern stage and sends the player on from there, all
 * driven by the shared static LanternData. OnShowWnd fills the star animation, buttons, score rows
 * and target text before the base window shows. The close, next and skip-success handlers each
 * fill m_Param and then start ReturnToCurZone. That coroutine tears down the room and UI, reloads
 * the lantern map, and then either requests the end story (parking m_Param in
 * LanternData.m_TempParam) or opens the world and zone windows with m_Param. Server replies
 * registered in Start handle the outcome of skip and enter-stage requests.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using HutongGames.PlayMaker;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Loader;

public class LanternStageScoreUI_Control : UIWnd
{
	[SerializeField]
	private PlayMakerFSM m_ResFsm;
	[SerializeField]
	private UIImageButton m_BtnReplay;
	[SerializeField]
	private UIImageButton m_BtnNext;
	[SerializeField]
	private UIImageButton m_BtnSkip;
	[SerializeField]
	private GameObject m_FriendInfo;
	[SerializeField]
	private UILabel m_MyName;
	[SerializeField]
	private UILabel m_MyScore;
	[SerializeField]
	private UILabel m_MyExp;
	[SerializeField]
	private UILabel m_FriendName;
	[SerializeField]
	private UILabel m_FriendScore;
	[SerializeField]
	private UILabel m_FriendExp;
	[SerializeField]
	private UILabel m_StageTarget;

	/// <summary>
	/// Zone window arguments built by OnClickCloseBtn, OnClickNextBtn or OnSkipStageSuc just before
	/// ReturnToCurZone starts; the coroutine reads this field frames later, so it must be assigned
	/// before the coroutine is started.
	/// </summary>
	private LanternZoneWndParam m_Param;

	public override void OnShowWnd(WndData wndData)
	{
		// Labels, buttons and FSM values are filled before base.OnShowWnd runs.
		InitStageEndInfo();
		base.OnShowWnd(wndData);
	}

	public override void OnHideWnd()
	{
		base.OnHideWnd();
	}

	#region private func

	/// <summary>
	/// Registers handlers for skip success, skip failure and enter-stage failure, which answer the
	/// requests sent by BuyStage and OnClickReplayBtn.
	/// </summary>
	void Start()
	{
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SelfDefStrSkipSuc, OnSkipStageSuc);
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SelfDefStrSkipFail, OnSkipStageFail);
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_EnterStageFail, OnEnterStageFail);
	}

	//初始结算界面信息
	private void InitStageEndInfo()
	{
		//Star
		if (m_ResFsm != null)
		{
			// The star count goes into the FSM variable before Win or Lose is sent, so it is
			// already set when the event drives the FSM.
			FsmInt StarScore = m_ResFsm.FsmVariables.GetFsmInt("StarCount");
			StarScore.Value = (int)LanternData.m_Star;

			// After a win, Replay and Next are shown; after a loss, Next is swapped for Skip.
			// These buttons are only set up when m_ResFsm is assigned.
			if (LanternData.m_IsSuc)
			{
				m_ResFsm.SendEvent("Win");
				m_BtnReplay.gameObject.SetActive(true);
				m_BtnNext.gameObject.SetActive(true);
				m_BtnSkip.gameObject.SetActive(false);
			}					
			else
			{
				m_ResFsm.SendEvent("Lose");
				m_BtnReplay.gameObject.SetActive(true);
				m_BtnNext.gameObject.SetActive(false);
				m_BtnSkip.gameObject.SetActive(true);
			}
		}

		//按钮显示
		if (!RoomData.IsHost)
		{
			// Non-host players see no buttons at all. This block runs after the win/lose block, so
			// it overrides that choice.
			m_BtnReplay.gameObject.SetActive(false);
			m_BtnNext.gameObject.SetActive(false);
			m_BtnSkip.gameObject.SetActive(false);
		}
			
		//分数和经验
		m_FriendInfo.SetActive(false);
		// The entry's m_Pos picks the row: 0 fills the player's own row, 1 shows and fills the
		// friend row, and any other value is ignored. Both rows show the same LanternData.m_Exp.
		// The friend panel is hidden first so it stays hidden when no position-1 entry arrives.
		List<LanternStageEndInfo> m_ScoreList = LanternData.m_PlayerScore;
		int m_PlayerNumber = m_ScoreList.Count;
		for (int m_index = 0; m_index < m_PlayerNumber; m_index++)
		{
			LanternStageEndInfo m_Info = m_ScoreList[m_index];
			if (m_Info != null)
			{
				if (m_Info.m_Pos == 0)
				{
					m_MyName.text = m_Info.m_Name;
					m_MyScore.text = m_Info.m_Score.ToString();
					m_MyExp.text = LanternData.m_Exp.ToString();
				}
				else if (m_Info.m_Pos == 1)
				{
					m_FriendInfo.SetActive(true);
					m_FriendName.text = m_Info.m_Name;
					m_FriendScore.text = m_Info.m_Score.ToString();
					m_FriendExp.text = LanternData.m_Exp.ToString();
				}
			}
			else
			{
				Debug.LogError("LanternStageScoreUI_Control InitStageEndInfo failed.LanternStageEndInfom can not be null.");
			}
		}

		//　通关要求
		StringBuilder m_StrBuilder = new StringBuilder();
		// Each target becomes one line of NGUI colour markup. The achieved score uses one colour
		// when met and another when not, and the required score uses a third. Example: an unmet
		// target with 300 of 500 gives "desc   -   [FF5F15]300[-][FFD61D]/500[-]\n".
		List<LanternTargetInfo> m_TargetList = LanternData.m_TargetInfo;
		int m_TargetNum = m_TargetList.Count;
		for (int m_Index = 0;m_Index < m_TargetNum;m_Index++)
		{
			LanternTargetInfo m_TargetInfo = m_TargetList[m_Index];
			if (m_TargetInfo != null)
			{
				m_StrBuilder.Append(m_TargetInfo.m_TargetDes);
				m_StrBuilder.Append("   -   ");
				if (m_TargetInfo.m_IsAchieve)
				{
					m_StrBuilder.Append("[35FF78]");
				}
				else 
				{
					m_StrBuilder.Append("[FF5F15]");
				}
					
				m_StrBuilder.Append(m_TargetInfo.m_ScoreAchieve);
				m_StrBuilder.Append("[-][FFD61D]/");
				m_StrBuilder.Append(m_TargetInfo.m_ScoreRequest);
				m_StrBuilder.Append("[-]\n");
			}
			else
			{
				Debug.LogError("LanternStageScoreUI_Control InitStageEndInfo failed.LanternTargetInfo can not be null.");
			}
		}
		// With an empty target list the label is cleared to an empty string.
		m_StageTarget.text = m_StrBuilder.ToString();
	}

	//结算完成
	private void FinishShowStar()
	{
		//显示奖励信息
		if (LanternData.m_RewardList.Count > 0 
			|| LanternData.m_PieceRewardList.Count > 0
			|| LanternData.m_Money > 0)
		{
			// The reward window opens only when there are items, piece rewards or money. Money is
			// cast to uint, and piece rewards are copied one by one into a List<object> as extra
			// data.
			RewardWndParam param = new RewardWndParam();
			param.m_type = RewardWndType.LanternEndStageReward;
			param.AddMoney(Money_Type.GoldCoin, (uint)LanternData.m_Money);
			param.m_rewards = LanternData.m_RewardList;
			List<object> extra = new List<object>();
			for (int m_index = 0; m_index < LanternData.m_PieceRewardList.Count; m_index++)
			{
				extra.Add(LanternData.m_PieceRewardList[m_index]);
			}
			param.m_ExtraDataList =  extra;
			UIMgr.ShowUISync(UIFlag.UI_Reward, param);
		}	
	}

	//点击关闭按钮
	private void OnClickCloseBtn()
	{
		// The host returns to the zone with enter type 1 after a win and 2 after a loss. The next
		// stage is the newly activated one only if the stage was won and CheckLanternStageByIndex
		// accepts it; otherwise it stays on the chosen stage. The next stage never starts by
		// itself.
		if (RoomData.IsHost)
		{
			m_Param = new LanternZoneWndParam();
			if (LanternData.m_IsSuc)
			{
				m_Param.m_EnterZoneType = 1;
			}
			else
			{
				m_Param.m_EnterZoneType = 2;
			}
			m_Param.m_StarCount = LanternData.m_Star;
			m_Param.m_CurStage = LanternData.m_ChoosedStage;
			if (LanternData.m_IsSuc && LanternData.CheckLanternStageByIndex(LanternData.m_NewActivedStage))
			{
				m_Param.m_NextStage = LanternData.m_NewActivedStage;
			}
			else
			{
				m_Param.m_NextStage = LanternData.m_ChoosedStage;
			}
			m_Param.m_AutoStart = false;
			// The end story is only requested after a win, because showstory is
			// LanternData.m_IsSuc.
			MainCoroutine.mainCoroutine.StartCoroutine(ReturnToCurZone(LanternData.m_IsSuc));
		}		
		else
		{
			// A non-host with the MagicLamp function on clears lantern data, leaves the room, asks
			// the server for lantern base info and blocks on that reply. With the function off,
			// the player goes straight back to the world.
			if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicLamp) == true)
			{
				LanternData.ClearLanternData();
				RoomData.DestroyRoom();
				GameMsg_C2S_RequestLanternBaseInfo m_ReqMsg = new GameMsg_C2S_RequestLanternBaseInfo();
				m_ReqMsg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
				NetworkMgr.SendMsg(m_ReqMsg);

				//Wait 
				MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetLanternBaseInfoResult);
			}
			else
			{
				//Back To World
				BackToWorldData m_data = new BackToWorldData();
				RoomData.DestroyRoom();
				MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_World, m_data));
			}
		}
	}

	//继续挑战
	private void OnClickNextBtn()
	{
		// Always uses enter type 1 and allows the story. The next stage starts by itself only when
		// the newly activated stage index is accepted; otherwise the player stays on the chosen
		// stage with no auto start.
		m_Param = new LanternZoneWndParam();
		m_Param.m_EnterZoneType = 1;
		m_Param.m_StarCount = LanternData.m_Star;
		m_Param.m_CurStage = LanternData.m_ChoosedStage;
		if (LanternData.CheckLanternStageByIndex(LanternData.m_NewActivedStage))
		{
			m_Param.m_NextStage = LanternData.m_NewActivedStage;
			m_Param.m_AutoStart = true;
		}
		else
		{
			m_Param.m_NextStage = LanternData.m_ChoosedStage;
			m_Param.m_AutoStart = false;
		}
		MainCoroutine.mainCoroutine.StartCoroutine(ReturnToCurZone(true));
	}

	#region Replay

	//重新挑战
	private void OnClickReplayBtn()
	{
		// Replay needs at least the stage's crystal cost. Boss stages, or stages with any help
		// props, open the help-prop window instead of sending the enter request here.
		if (LanternData.m_CurCrystalCount >= LanternData.m_CurStageInfo.m_CrystalNeed)
		{
			//use help prop
			if (LanternData.m_CurStageInfo.m_IsBossStage 
				|| LanternData.m_StageHelpPropList.Count > 0)
			{
				UIMgr.ShowUISync(UIFlag.UI_LanternHelpProp, null);
			}
			else
			{
				RoomData.DestroyRoom();
				// The room is destroyed before the request is sent. Without zone info, m_ZoneIndex
				// keeps its default value.
				GameMsg_C2S_RequestEnterStage m_Req = new GameMsg_C2S_RequestEnterStage();
				m_Req.m_IsMainStage = LanternData.m_IsChooseMainPlot;
				if (LanternData.m_CurZoneInfo != null)
				{
					m_Req.m_ZoneIndex = (byte)LanternData.m_CurZoneInfo.m_ZoneIndex;
				}
				m_Req.m_StageIndex = (byte)LanternData.m_ChoosedStage;
				NetworkMgr.SendMsg(m_Req);
				// Blocks input until either enter-stage success or failure arrives; failure is
				// shown by OnEnterStageFail.
				MsgWaitControl.StartWaiting(new GameMsgType[] {GameMsgType.MSG_S2C_EnterStageSuc, GameMsgType.MSG_S2C_EnterStageFail});
			}					
		}
		else
		{
			// The needed count fills the second tip argument. Choosing Buy calls BuyCrystal, which
			// opens the crystal trade window.
			string needcount = LanternData.m_CurStageInfo.m_CrystalNeed.ToString();
			string tips = SystemTips.GetTipsContent("LanternCrystal_NotEnough",
				new string[]{ string.Empty, needcount });
			TipsBoxMgr.ShowYesNoTipsBox(tips, 
				SystemTips.GetTipsContent("All_Buy"), 
				BuyCrystal, null, null, null);
		}
	}
	#endregion

	#region Skip Stage
	//跳过关卡
	private void OnClickSkipBtn()
	{
		// If the skip item's ID is not found, the item name stays empty in the tip. Confirming
		// calls BuyStage.
		string itemname = string.Empty;
		CItemInfo item = ItemDataMgr.GetByID(LanternData.m_CurStageInfo.m_SkipItemID);
		if (item != null)
		{
			itemname = item.m_strName;
		}
		string tips = SystemTips.GetTipsContent("LanternStage_SkipStage",
			new string[]{ string.Empty, LanternData.m_CurStageInfo.m_SkipItemNeed.ToString(), itemname });

		TipsBoxMgr.ShowYesNoTipsBox(tips, BuyStage, null);
	}

	private void BuyStage()
	{
		// When the player holds an item of the skip type, a skip request is sent and the reply
		// goes to OnSkipStageSuc or OnSkipStageFail. Otherwise the player is offered the mall,
		// with the item ID passed as the callback argument.
		if (ItemExistChecking(LanternData.m_CurStageInfo.m_SkipItemID))
		{
			//skip stage
			GameMsg_C2S_RequestSkipStage m_ReqStageInfo = new GameMsg_C2S_RequestSkipStage();
			m_ReqStageInfo.m_IsMainStage = LanternData.m_IsChooseMainPlot;
			if (LanternData.m_CurZoneInfo != null)
			{
				m_ReqStageInfo.m_ZoneIndex = (byte)LanternData.m_CurZoneInfo.m_ZoneIndex;
			}
			if (LanternData.m_CurStageInfo != null)
			{
				m_ReqStageInfo.m_StageIndex = (byte)LanternData.m_CurStageInfo.m_StageIndex;
			}
			NetworkMgr.SendMsg(m_ReqStageInfo);
		}
		else
		{
			//go to mall buy
			string itemname = string.Empty;
			CItemInfo item = ItemDataMgr.GetByID(LanternData.m_CurStageInfo.m_SkipItemID);
			if (item != null)
			{
				itemname = item.m_strName;
			}
			string tips = SystemTips.GetTipsContent("LanternStage_BuySkipStage", new string[]{string.Empty, itemname});
			TipsBoxMgr.ShowYesNoTipsBox(tips, SystemTips.GetTipsContent("All_Buy"), 
				OnGotoMallCart, LanternData.m_CurStageInfo.m_SkipItemID, null, null);
		}
	}

	/// <summary>
	/// Returns false if the main player, the item list or an item of this type is missing.
	/// </summary>
	private bool ItemExistChecking(uint id)
	{
		bool result = false;
		PlayerBase player = CommonLogicData.MainPlayer;
		if (player != null)
		{
			PlayerItem ItemList = player.RoleItem;
			if (ItemList != null)
			{
				CItemBase itembase = ItemList.GetItemByType(id);
				if (itembase != null)
				{
					result = true;
				}
			}
		}
		return result;
	}

	private void OnGotoMallCart(object idObj)
	{
		// idObj must be the boxed uint that BuyStage passes in, or the unboxing cast throws.
		uint id = (uint)idObj;
		int cartType = (int)CartControl.CartType.Other;
		List<uint> ItemIDList = new List<uint>();
		ItemIDList.Add(id);
		CartControl.CallMallCart((CartControl.CartType)cartType, ItemIDList);
	}

	private void BuyCrystal(object ob)
	{
		UIMgr.ShowUISync(UIFlag.UI_LanternCrystalTrade, null);
	}

	//跳过关卡成功
	private void OnSkipStageSuc(GameMsgBase msg)
	{
		// Same as OnClickNextBtn except the next stage never auto-starts.
		m_Param = new LanternZoneWndParam();
		m_Param.m_EnterZoneType = 1;
		m_Param.m_StarCount = LanternData.m_Star;
		m_Param.m_CurStage = LanternData.m_ChoosedStage;
		if (LanternData.CheckLanternStageByIndex(LanternData.m_NewActivedStage))
		{
			m_Param.m_NextStage = LanternData.m_NewActivedStage;
		}
		else
		{
			m_Param.m_NextStage = LanternData.m_ChoosedStage;
		}
		m_Param.m_AutoStart = false;
		MainCoroutine.mainCoroutine.StartCoroutine(ReturnToCurZone(true));
	}

	//跳过关卡失败
	private void OnSkipStageFail(GameMsgBase msg)
	{
		// The failure message carries a tips key, which SystemTips turns into the shown text.
		GameMsg_S2C_SkipStageFail skipstageFailmsg = (GameMsg_S2C_SkipStageFail)msg;
		string errorStr = SystemTips.GetTipsContent(skipstageFailmsg.m_strError);
		TipsBoxMgr.ShowOKTipsBox(errorStr, null);
	}
	#endregion

	private void OnEnterStageFail(GameMsgBase msg)
	{
		GameMsg_S2C_EnterStageFail msgdata = (GameMsg_S2C_EnterStageFail)msg;
		// UnLock failures show no tip here; every other failure type shows its error text.
		if (msgdata.m_ErrorType != EnterStageFail.UnLock)
		{
			string errorStr = SystemTips.GetTipsContent(msgdata.m_strError);
			TipsBoxMgr.ShowOKTipsBox(errorStr, null);
		}
	}

	/// <summary>
	/// Each nested enumerator is pumped by hand with MoveNext, yielding one frame per step, so the
	/// steps run strictly in order. The switching screen is shown before all UI is destroyed and
	/// the map loads, and it is hidden only after the final windows open.
	/// </summary>
	private IEnumerator ReturnToCurZone(bool showstory)
	{
		//Room
		RoomData.DestroyRoom();

		//Switch
		IEnumerator itor = SwitchingControl.ShowSwitching();
		while (itor.MoveNext())
		{
			yield return null;
		}

		//Destroy UI
		UIMgr.DestoryAllUI();
		AnimationLoader.ClearStageSceneAnimation();
		
		//Load Scene
		itor = SceneLoader.LoadStageScene("map_of_Lantern");
		while (itor.MoveNext())
		{
			yield return null;
		}

		//Magic Door
		LanternScene curScene = null;
		// Without a current scene behaviour, the LanternScene setup and the magic book opening are
		// skipped.
		if (CSceneBehaviour.Current != null)
		{
			curScene = CSceneBehaviour.Current.gameObject.AddComponent<LanternScene>();
			curScene.gameObject.SendMessage("PlayerEnterScene", true);
			itor = curScene.OpenMagicBook();
			while (itor.MoveNext())
			{
				yield return null;
			}
		}

		//show ui
		if (LanternData.m_HasEndStroy && showstory)
		{
			//start waiting to get data

			//Store Data
			LanternData.m_TempParam = m_Param;

			//req info
			GameMsg_C2S_RequestLanternStory msg = new GameMsg_C2S_RequestLanternStory();
			// Story type 4 is the case in LanternStroyUI_Control whose skip path reopens the world
			// and zone windows with the stored zone param.
			msg.m_StoryType = 4;
			msg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
			if (LanternData.m_CurZoneInfo != null)
			{
				msg.m_ZoneID = (byte)LanternData.m_CurZoneInfo.m_ZoneIndex;
			}
			msg.m_StageID = (byte)LanternData.m_ChoosedStage;
			NetworkMgr.SendMsg(msg);

			//waiting
			MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_RequestLanternStoryRes,
															GameMsgType.MSG_S2C_RequestLanternStoryFail});
		}
		else
		{
			//World Map
			itor = UIMgr.ShowUIAsync(UIFlag.UI_LanternWorld, null);
			// The world window opens before the zone window, and only the zone window receives
			// m_Param.
			while(itor.MoveNext())
			{
				yield return null;
			}
			
			//Zone Info
			itor = UIMgr.ShowUIAsync(UIFlag.UI_LanternZone, m_Param);
			while(itor.MoveNext())
			{
				yield return null;
			}
		}

		//clear data
		LanternData.ClearLanternStageEndData();
		//hide swithing
		SwitchingControl.HideSwitching();
	}

	#endregion
}
