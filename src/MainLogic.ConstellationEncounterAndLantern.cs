/*
 * Takes decoded server messages for VIP gifts, daily compensation, room colour, time eggs,
 * constellation matching, encounters, friend search, renaming, recharge rewards, buffs and the
 * lantern mode, and writes their fields into static client data holders, sometimes opening
 * windows, tip boxes or queued message boxes. Most handlers cast the base message to its concrete
 * type and copy fields across. Handlers that switch scenes or must wait for resources start
 * coroutines on the shared MainCoroutine host. The recharge handlers work as a pair: the first
 * fetches reward rules once and waits for the reply, and the second caches them. The lantern story
 * handlers consume LanternData.m_TempParam, which is set elsewhere, and clear it after one use.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Ress;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network.Notice;
using LoveDance.Client.Network.VIP;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Logic.MsgBox;
using LoveDance.Client.Logic.Chat;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Logic.Guide;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Network.Charge;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Logic.Amusement;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.TimeEgg;
using LoveDance.Client.Network.Constellation;
using LoveDance.Client.Network;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Network.TimeEgg;
using LoveDance.Client.Network.Encounter;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Logic.Charge;
using LoveDance.Client.Network.Lantern;

/// <summary>
/// 负责接受逻辑消息，协议消息以及其它
/// </summary>
public partial class MainLogic : NetMonoBehaviour {
	// VIP
	/// <summary>
	/// 领取vip礼包成功的时候，把该vip礼包设置为已经领取
	/// </summary>
	/// <param name="msg"></param>
	private void OnGetUCVIPExpRewardSuc(GameMsgBase msg) {
		// The direct cast assumes only this message type is routed here; a mismatched type throws
		// instead of yielding null.
		var m = (GameMsg_S2C_GetUCVIPRewardSuc)msg;
		// Marks the reward for the level reported by the server as claimed in the shared VIP data,
		// then shows the confirmation tip.
		UCVIPData.getInstance().RefreshVIPItem(m.mLevel, UCVIPRewardStatus.HaveReward);
		TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("UcVIPReward_Already"), null);
	}
	
	/// <summary>
	/// 领取每日奖励
	/// </summary>
	/// <param name="msg"></param>
	private void OnGetRecompenstateRes(GameMsgBase msg){
		GameMsg_S2C_GetRecompenstateSuc msgReward = msg as GameMsg_S2C_GetRecompenstateSuc;
		// The open flag is cleared before the null check, so it resets even when the cast yields
		// null and no window is shown.
		RecompenstateData.m_IsOpen = false;
		if(null != msgReward){
			RewardWndParam wnd = new RewardWndParam();
			// Index 0 carries the title and index 1 the content; both are passed to the reward
			// window as reserved data.
			string[] reservedata = new string[2]{msgReward.m_strTitle,msgReward.m_strContent};
			wnd.m_type = RewardWndType.Recompenstate;
			// The cast to uint expects a non-negative amount from the server.
			wnd.AddMoney(Money_Type.GoldCoin,(uint)msgReward.m_nMoney);
			wnd.m_rewards = msgReward.mListReward;
			wnd.m_ReservedData = reservedata;
			UIMgr.ShowUISync(UIFlag.UI_Reward, wnd);
		}
	}
	
	private void OnSyncRecompenstateData(GameMsgBase msg){
		var syncRecompenstateMsg = msg as GameMsg_S2C_SyncRecompenstateData;
		// The whole sync message is handed to RecompenstateData to unpack.
		RecompenstateData.SerializeRecompenstateData(syncRecompenstateMsg );
	}
	
	private void OnGetRecompenstateFail(GameMsgBase msg){
		// Failure only resets the open flag, the same as success does, and shows nothing.
		RecompenstateData.m_IsOpen  = false;
	}
	// Room
	private void OnChangeRoomColorSuc(GameMsgBase msg) {
		var m = (GameMsg_S2C_ChangeRoomColor)msg;
		RoomData.RefreshRoomColor(m.mRoomColor);
	}

	private void OnQueryTimeEggReward(GameMsgBase msg)
	{
		GameMsg_S2C_QueryTimeEggReward timeEggReward = msg as GameMsg_S2C_QueryTimeEggReward;
		TimeEggData.LoadReward(timeEggReward);
	}

	private void OnSyncRoleTimeEggInfo(GameMsgBase msg)
	{
		GameMsg_S2C_SyncRoleTimeEggInfo timeEggInfo = msg as GameMsg_S2C_SyncRoleTimeEggInfo;
		TimeEggData.Serialize(timeEggInfo);
	}
	
	private void OnGetConstellationMathInfoRes( GameMsgBase msg )
	{
		GameMsg_S2C_GetConstellationMatchInfoRes res = msg as GameMsg_S2C_GetConstellationMatchInfoRes;
		// Besides driving the building effect, MinRoleLevel stored here is what the level-too-low
		// tip in OnTryEnterConstellationFail prints.
		ConstellationLobbyData.IsOpen = res.m_bIsOpen;
		ConstellationLobbyData.LeftOpenTime = res.m_nLeftOpenTime;
		ConstellationLobbyData.MinRoleLevel = res.m_nMinRoleLevel;

		// The effect is refreshed only when the current scene object carries a WorldScene; in any
		// other scene the data is stored with no visual update.
		if( CSceneBehaviour.Current != null )
		{
			WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
			if( worldScene != null )
			{
				worldScene.SetConstellationBuildEffect();
			}
		}
	}
	
	private void OnTryEnterConstellationLobbySuc( GameMsgBase msg )
	{
		GameMsg_S2C_EnterConstellationLobbySuc res = msg as GameMsg_S2C_EnterConstellationLobbySuc;

		ConstellationLobbyData.FirstEnter = res.m_bFirstEnter;
		ConstellationLobbyData.StrFirstEnterTip = res.m_strFirstEnterTip;
		ConstellationLobbyData.NMaxUseCount = res.m_nMaxUseCount;
		ConstellationLobbyData.NLeftUseCount = res.m_nLeftUseCount;
		// Clearing before AddRange makes the card list mirror the server's list, so repeated
		// entries don't pile up duplicate cards.
		ConstellationLobbyData.ListCard.Clear();
		ConstellationLobbyData.ListCard.AddRange( res.m_listCard );

		// The scene switch spans many frames, so it runs on the shared coroutine host rather than
		// inside this handler.
		MainCoroutine.mainCoroutine.StartCoroutine( SwitchToConstellationLobby() );
	}
	
	private void OnTryEnterConstellationFail( GameMsgBase msg )
	{
		GameMsg_S2C_EnterConstellationLobbyFail res = msg as GameMsg_S2C_EnterConstellationLobbyFail;

		string strTip = string.Empty;
		// The error key picks the tip arguments; in every branch the first placeholder argument is
		// empty and the rest come from the message or stored data.
		if( res.m_strError == "ConstellationMatch_Closed" )
		{
			int nLeftTime = res.m_nWillOpenTime;
			// Example: 3725 seconds gives 3725/3600 = 1 hour, (3725/60)%60 = 62%60 = 2 minutes and
			// 3725%60 = 5 seconds, formatted as "01", "02", "05"; past 99 hours the hour field
			// grows beyond two digits.
			int nHour = nLeftTime / 3600;
			int nMinute = ( nLeftTime / 60 ) % 60;
			int nSecond = nLeftTime % 60;
			strTip = SystemTips.GetTipsContent( res.m_strError, new string[] { string.Empty, nHour.ToString( "D2" ), nMinute.ToString( "D2" ), nSecond.ToString( "D2" ) } );
		}
		else if( res.m_strError == "ConstellationMatch_Level_Too_Low" )
		{
			// Uses whatever MinRoleLevel was last stored by OnGetConstellationMathInfoRes.
			strTip = SystemTips.GetTipsContent( res.m_strError, new string[] { string.Empty, ConstellationLobbyData.MinRoleLevel.ToString() } );
		}
		else if( res.m_strError == "ConstellationMatch_Exceed_Limit" )
		{
			strTip = SystemTips.GetTipsContent( res.m_strError, new string[] { string.Empty, res.m_nMaxUseCount.ToString() } );
		}
		else
		{
			// Unknown keys are only logged, and no tip box appears.
			Debug.LogError( "unknown error: " + res.m_strError );
			return;
		}	

		TipsBoxMgr.ShowOKTipsBox( strTip, null );
	}
	
	private void OnConstellationMatchSuc( GameMsgBase msg )
	{
		GameMsg_S2C_ConstellationMatchSuc res = msg as GameMsg_S2C_ConstellationMatchSuc;
		
		ConstellationLobbyData.CMatchSucInfo = res.m_cMatchSucInfo;
		ConstellationLobbyData.questionInfos = res.questionInfos;

		// Besides storing the match result and questions, this raises the first-enter flag on
		// AmusementData.
		AmusementData.m_ConstellationFirstEnter = true;
	}
	
	public static IEnumerator SwitchToConstellationLobby()
	{
		// Each nested IEnumerator is pumped by hand with MoveNext and one null yield per step, so
		// any wait object the inner routine yields is discarded and it resumes next frame.
		IEnumerator itorr = SwitchingControl.ShowSwitching();
		while (itorr.MoveNext())
		{
			yield return null;
		}

		// The switching overlay is already showing, so destroying every UI and clearing the other
		// scenes' cached animations happens behind it before the stage scene loads.
		UIMgr.DestoryAllUI();
		AnimationLoader.ClearRoomSceneAnimation();
		AnimationLoader.ClearStageSceneAnimation();
		AnimationLoader.ClearStudioSceneAnimation();
		AnimationLoader.ClearGuideSceneAnimation();
		
		// load scene
		IEnumerator itor = SceneLoader.LoadStageScene("Stage_destiny");
		while (itor.MoveNext())
		{
			yield return null;
		}

		ConstellationScene curScene = null;
		// The ConstellationScene component is added to the newly loaded current scene; with no
		// current scene the player is not placed, yet the lobby UI still opens.
		if (CSceneBehaviour.Current != null)
		{
			curScene = CSceneBehaviour.Current.gameObject.AddComponent<ConstellationScene>();
		}
		
		if (curScene != null) 
		{
			curScene.PlayerEnterScene(true);
		}
		
		// The overlay is hidden only after the lobby UI has finished loading.
		itor = UIMgr.ShowUIAsync(UIFlag.UI_ConstellationLobby, null);
		while (itor.MoveNext())
		{
			yield return null;
		}

		SwitchingControl.HideSwitching();
	}
	
	private void OnEnterEncounterSuc( GameMsgBase msg )
	{
		GameMsg_S2C_RequestEncounterMatchSuc res = msg as GameMsg_S2C_RequestEncounterMatchSuc;
		EncounterData.SerializeEncounterRoom( res.m_RoomInfo );
	}

	private void OnGetEncounterReward( GameMsgBase msg )
	{
		GameMsg_S2C_GetEncounterReward res = msg as GameMsg_S2C_GetEncounterReward;
		// Reward data is stored before the window opens, and the window receives no parameter of
		// its own.
		EncounterData.SerilizeReward( res );
		UIMgr.ShowUISync( UIFlag.UI_EncounterReward, null );
	}
	
	private void OnEncounterTakePhotoSuc( GameMsgBase msg )
	{
		GameMsg_S2C_SendEncounterTakePhotoSuc res = msg as GameMsg_S2C_SendEncounterTakePhotoSuc;
		EncounterData.OnTakePhotoSuc( res.m_PhotoIndex );
	}
	
	private void OnGetFindPlayer(GameMsgBase msg)
	{
		var m = msg as GameMsg_S2C_FindPlayer;
		FriendData.m_SearchFirst = m.m_SearchFirst;
		// Both fields take the message's references directly rather than copies of their contents.
		FriendData.m_DicSearchSecondLevel = m.m_DicSearchSecondLevel;
	}

	private void OnChangeName( GameMsgBase msg )
	{
		GameMsg_S2C_ChangeRoleName m = (GameMsg_S2C_ChangeRoleName)msg;
		if( m != null )
		{
			// Only result 0 applies the rename; any other result leaves all data untouched.
			if( m.m_nRes == 0 )
			{
				// The cached role name changes only when the renamed role is the main player,
				// while amusement and wedding room data receive the message for any role.
				if( CommonLogicData.IsMainPlayer( m.m_nRoleId ) )
				{
					CommonLogicData.MainPlayer.RoleAttr.RoleName = m.m_str;
				}
				AmusementData.OnChangeName( m );
				MyWeddingRoomData.OnChangeName( m );
			}
		}
	}
	
	private void OnRechargeRewardEnableSuc(GameMsgBase bMsg)
	{
		GameMsg_S2C_RechargeRewardsEnableSuc msg = (GameMsg_S2C_RechargeRewardsEnableSuc)bMsg;
		// When rewards are closed, the handler goes straight to RequestRecharge and skips the
		// rules window.
		if(msg.m_bRewardOpenFlag)
		{	
			// Rules are fetched only the first time: the request is sent and the wait is keyed to
			// the rules-success reply, which OnRechargeRewardsRulesSuc handles; later calls show
			// the cached list.
			if(!ChargeData.InitRewardRuleFlag)
			{
				GameMsg_C2S_GetRechargeRewardsRules reqMsg = new GameMsg_C2S_GetRechargeRewardsRules();
				NetworkMgr.SendMsg(reqMsg);
				MsgWaitControl.StartWaiting (GameMsgType.MSG_S2C_GetRechargeRewardsRulesSuc);
			}
			else
			{

				UIMgr.ShowUISync(UIFlag.UI_ReCharge, ChargeData.ChargeRewardRuleList);
			}
		}
		else
		{
			RequestRecharge();
		}
	}

	private void OnRechargeRewardsRulesSuc(GameMsgBase bMsg)
	{
		GameMsg_S2C_GetRechargeRewardsRulesSuc msg = (GameMsg_S2C_GetRechargeRewardsRulesSuc)bMsg;
		// The rules are cached before the window opens, so the window is shown with the freshly
		// stored list.
		ChargeData.SerializeChargeRewardRules(msg.m_RuleList);
		UIMgr.ShowUISync(UIFlag.UI_ReCharge, ChargeData.ChargeRewardRuleList);
	}
	
	public static void OnUpdateLocation(string location)
	{
		// A null or empty location is ignored without a log; the expected form is "x#y", e.g.
		// "121.47#31.23" gives m_fX 121.47 and m_fY 31.23, parsed with the current culture's
		// number format.
		if(!string.IsNullOrEmpty(location))
		{
			string[] locationList = location.Split('#');
			if(locationList.Length == 2)
			{
				GameMsg_C2S_UpdateLBSPositon reqMsg = new GameMsg_C2S_UpdateLBSPositon();
				// Parsing writes straight into the message fields; the cached position is updated
				// and the message sent only when both halves parse.
				if(float.TryParse(locationList[0],out reqMsg.m_fX) && float.TryParse (locationList[1],out reqMsg.m_fY))
				{
					FriendData.m_OwnPlayerPostion.x = reqMsg.m_fX;
					FriendData.m_OwnPlayerPostion.y = reqMsg.m_fY;
					NetworkMgr.SendMsg(reqMsg);
					
				}
				else
				{
					Debug.LogError("LBS get ownPlayer map position error");
				}
			}
			else
			{
				Debug.LogError("LBS get ownPlayer map position error");
			}
		}
	}
	public static string GetMainPlayerPosition()
	{
		// Calls getJingwei on the current Android activity through Unity's JNI bridge; the using
		// blocks release both Java references after the string is returned.
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return currentActivity.Call<string>("getJingwei");
			}
		}
	}
	private void OnGetNearbyPlayers(GameMsgBase msg)
	{
		var m = msg as GameMsg_S2C_NearbyPlayers;
		// The nearby list is replaced by the message's list reference.
		FriendData.m_nearbyPlayerList = m.m_NearbyPlayers;
	}
	private void OnFirstPaymentStateChange(GameMsgBase bMsg)
	{
		GameMsg_S2C_FirstPaymentStateChange msg = (GameMsg_S2C_FirstPaymentStateChange)bMsg;
		PlayerBase player = CommonLogicData.MainPlayer;
		if(player != null)
		{
			// The value is inverted: an open first-payment reward sets HasFirstReCharge to false,
			// and a closed one sets it to true.
			player.RoleAttr.HasFirstReCharge = !msg.m_bFirstPaymentRewardsIsOpen;
		}
	}
	
	private void OnGetFirstRechargeRewards(GameMsgBase bMsg)
	{
		GameMsg_S2C_GetFirstPaymentRewardsRes msg = (GameMsg_S2C_GetFirstPaymentRewardsRes)bMsg;
		ChargeData.SerializeFirstChargeRewardRules(msg.m_RuleList);
		// Clear empties the previous list object before the reference is replaced, so any other
		// holder of that old list sees it empty.
		ChargeData.FirstChargeRewardsList.Clear();
		ChargeData.FirstChargeRewardsList = msg.m_listRewards;
	}
	
	/// <summary>
	/// 返回变身后的ID
	/// </summary>
	/// <param name="msg"></param>
	private void OnRefreshTransformID(GameMsgBase msg) {
		GameMsg_S2C_RefreshTransformID s2cTransformMsg = msg as GameMsg_S2C_RefreshTransformID;
		if( CommonLogicData.MainPlayer != null ) {
			// The coroutine starts only if a main player exists when the message arrives; it
			// checks again after waiting, since the player may be gone by then.
			MainCoroutine.mainCoroutine.StartCoroutine(RefreshTransform(s2cTransformMsg.m_TransformID));
		}
	}

	private IEnumerator RefreshTransform(int transformID) {
		// Polls once per frame until ClientResourcesMgr reports the remaining resources are
		// initialized, so the transform is applied only after they are ready.
		while( !ClientResourcesMgr.IsInitRemainRes ) {
			yield return null;
		}

		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if( mainPlayer != null ) {
			mainPlayer.OnRefreshTransformID(transformID);
		}
	}
	
	private void OnGetAllBuff(GameMsgBase msg)
	{
		GameMsg_S2C_GetAllBuff m = msg as GameMsg_S2C_GetAllBuff;
		PlayerBuffData.SerializeBuffData(m.m_ListBuffData);
	}
	
	
	private void OnUnApplyBuff(GameMsgBase msg)
	{
		GameMsg_S2C_UnApplyBuff m = msg as GameMsg_S2C_UnApplyBuff;
		// The buff is removed only when the error string is null or empty.
		if(string.IsNullOrEmpty(m.m_strError))
		{ 
				PlayerBuffData.RemoveGeneId(m.m_GeneId);
		}
	}
	
	#region Lantern
	private void OnGetStarRewardSuc(GameMsgBase msg)
	{
		GameMsg_S2C_GetStarRewardSuc m = (GameMsg_S2C_GetStarRewardSuc)msg;
		LanternData.GetLanternStarRewardByIndex(m.m_RewardIndex);
		
		RewardWndParam param = new RewardWndParam();
		param.m_type = RewardWndType.LanternStarRewardGained;
		param.m_PlayAni = true;
		
		param.AddMoney(Money_Type.GoldCoin, (uint)m.m_Money);
		param.m_rewards = m.m_RewardList;
		
		// The reward window is queued through MsgBoxData instead of opened at once;
		// OnRubLanternRewardSuc queues the same way.
		MsgBoxData.AddMsg(MsgBoxInfoType.Message,UIFlag.UI_Reward,param,param.m_str);
	}
	
	private void OnRubLanternRewardSuc(GameMsgBase msg)
	{
		GameMsg_S2C_RubLanternSuc m = (GameMsg_S2C_RubLanternSuc)msg;
		// Stores the server's remaining star dust count after the rub.
		LanternData.m_StarDustCount = m.m_StarDustRemain;
		
		RewardWndParam param = new RewardWndParam();
		param.m_type = RewardWndType.LanternStarDustReward;
		param.m_PlayAni = true;
	
		param.AddMoney(Money_Type.GoldCoin, (uint)m.m_Money);
		param.m_rewards = m.m_RewardList;
		
		MsgBoxData.AddMsg(MsgBoxInfoType.Message,UIFlag.UI_Reward,param,param.m_str);
	}
	
	private void OnBuyCrystalSuc(GameMsgBase msg)
	{
		GameMsg_S2C_BuyCrystalSuc m = (GameMsg_S2C_BuyCrystalSuc)msg;
		LanternData.m_CurCrystalCount = m.m_CurCrystal;
		
		// Stores the VIP crystal trade count from the purchase reply along with the new crystal
		// total.
		LanternData.m_CrystalTradeVipCurCount = m.m_CrystalTradeVipCurCount;
		
	}
	
	private void OnCrystalRecover(GameMsgBase msg)
	{
		GameMsg_S2C_CrystalRecover m = (GameMsg_S2C_CrystalRecover)msg;
		LanternData.m_CurCrystalCount = m.m_CurCrystal;
		// Crystal count and recovery countdown both come from the server's recovery notice.
		LanternData.m_CrystalCountdown = m.m_Countdown;
	}
	
	private void OnGetInstanceZoneInfo(GameMsgBase msg)
	{
		GameMsg_S2C_SendInstanceZoneInfo m = (GameMsg_S2C_SendInstanceZoneInfo)msg;
		LanternData.m_CurZoneInfo = m.m_ZoneInfo;
		// The zone info is stored even when null; only the stage scan is skipped.
		if(m.m_ZoneInfo != null)
		{
			List<LanternZoneStageBriefInfo> StageList = m.m_ZoneInfo.m_StageList;
			for(int i=0;i<StageList.Count;i++)
			{
				LanternZoneStageBriefInfo item = StageList[i];
				// No break, so m_MyBestStage ends as the last active stage in list order, e.g.
				// stages 1 active, 2 active, 3 inactive give 2, and only while main plot is chosen
				// and this zone is the best zone.
				if(LanternData.m_IsChooseMainPlot && LanternData.m_MyBestZone == m.m_ZoneInfo.m_ZoneIndex && item.m_IsActived)
				{
					LanternData.m_MyBestStage = item.m_StageIndex;
				}
			}
		}
	}
	
	private void OnGetZoneStageInfo(GameMsgBase msg)
	{
		GameMsg_S2C_SendZoneStageInfo m = (GameMsg_S2C_SendZoneStageInfo)msg;
		LanternData.m_CurStageInfo = m.m_StageInfo;
	}
	
	private void OnEnterStageSuc(GameMsgBase msg)
	{
		GameMsg_S2C_EnterStageSuc m = (GameMsg_S2C_EnterStageSuc)msg;
		LanternData.m_CurCrystalCount = m.m_CurCrystalCount;
		LanternData.m_StarDustCount = m.m_StarDustCount;
		RoomData.SerializeLanternRoom(m.m_RoomInfo);
		
		// The room is serialized and prepared with the server's scene, song, mode, level and check
		// key before the match coroutine starts.
		RoomData.PrepareRoom(
					false,
					m.m_RoomInfo.m_SceneID,
					m.m_RoomInfo.m_SongID,
					(SongMode)m.m_RoomInfo.m_Mode,
					(SongLevel)m.m_RoomInfo.m_Level,
					m.m_strCheckKey);
		MainCoroutine.mainCoroutine.StartCoroutine(LanternToMatch(m.m_szStage));
	}
	
	private void OnLanternStageEnd(GameMsgBase msg)
	{
		GameMsg_S2C_LanternStageEnd m = (GameMsg_S2C_LanternStageEnd)msg;
		LanternData.SerializeStageEndData(m);
	}
	
	private void OnGetLanternRequest(GameMsgBase msg)
	{
		GameMsg_S2C_GetLanternRequest m = (GameMsg_S2C_GetLanternRequest)msg;
		// Invitations from blacklisted inviters are dropped without any notice.
		bool isInBlackList = FriendData.IsInBlackList(m.m_InviterId);
		if(isInBlackList)
		{
			return;
		}
		LanternInviteData param = new LanternInviteData();
		param.m_ZoneName = m.m_ZoneName;
		param.m_IsMainStage = m.m_IsMainStage;
		param.m_ZoneIndex = m.m_ZoneIndex;
		param.m_StageIndex = m.m_StageIndex;
		param.m_FriendId = m.m_InviterId;
		param.m_FriendName = m.m_InviterName;
		param.m_IsVIP = m.m_IsVIP;
		param.m_VIPLevel = m.m_VIPLevel;
		// The invite is queued as a message box carrying the inviter's name.
		MsgBoxData.AddMsg(MsgBoxInfoType.Message,UIFlag.UI_LanternInvite,param,m.m_InviterName);
	}
	
	private void OnAnswerLanternRequestFail(GameMsgBase msg)
	{
		GameMsg_S2C_AnswerLanternRequestFail m = (GameMsg_S2C_AnswerLanternRequestFail)msg;
		string noteStr = SystemTips.GetTipsContent(m.m_strError);
		TipsBoxMgr.ShowOKTipsBox(noteStr, null);
	}
	
	private void OnRefreshMyLanternRank(GameMsgBase msg)
	{
		GameMsg_S2C_RefreshMyLanternRank m = (GameMsg_S2C_RefreshMyLanternRank)msg;
		// This notice goes through RefreshMyLanternRank, whereas the rank list reply below assigns
		// the fields directly, names included.
		LanternData.RefreshMyLanternRank(m.m_MyRank,m.m_MyBestZone,m.m_MyBestStage);
	}
	
	private void OnGetMyLanternRank(GameMsgBase msg)
	{
		GameMsg_S2C_RequestLanternRankListRes m = (GameMsg_S2C_RequestLanternRankListRes)msg;
		LanternData.m_MyRank = m.m_MyRank;
		LanternData.m_MyBestZone = m.m_MyBestZone;
		LanternData.m_MyBestStage = m.m_MyBestStage;
		LanternData.m_MyBestZoneName = m.m_MyBestZoneName;
		LanternData.m_MyBestStageName = m.m_MyBestStageName;
	}
	
	private void OnGetLanternStory(GameMsgBase msg)
	{
		GameMsg_S2C_RequestLanternStoryRes m = (GameMsg_S2C_RequestLanternStoryRes)msg;
		// The story lists are stored for every story type, while only EndStoryA opens the story
		// window.
		LanternData.m_StroyNpcList = m.m_NpcList;
		LanternData.m_StroyLineList = m.m_LineList;
		
		if(m.m_StoryType == (byte)LanternStroyType.EndStoryA)
		{
			LanternStroyWndParam param = new LanternStroyWndParam();
			param.m_StroyType = m.m_StoryType;
			param.m_ZoneID = m.m_ZoneID;
			param.m_StageID = m.m_StageID;
			// m_TempParam is a one-shot handoff: it is passed to the window and then cleared.
			param.m_Param = LanternData.m_TempParam;
			UIMgr.ShowUISync(UIFlag.UI_LanternStory,param);
			LanternData.m_TempParam = null;
		}
	}
	
	private void OnGetLanternStoryFail(GameMsgBase msg)
	{
		GameMsg_S2C_RequestLanternStoryFail m = (GameMsg_S2C_RequestLanternStoryFail)msg;
		if(m.m_StoryType == (byte)LanternStroyType.EndStoryA)
		{
		
			// When EndStoryA fails, the world and zone windows reopen with the pending parameter,
			// which is then cleared.
			UIMgr.ShowUISync(UIFlag.UI_LanternWorld, null);
			UIMgr.ShowUISync(UIFlag.UI_LanternZone,LanternData.m_TempParam);
			LanternData.m_TempParam = null;
		}
	}
	
	private void OnGetLanternBaseInfo(GameMsgBase msg)
	{
		GameMsg_S2C_GetLanternBaseInfoResult m = (GameMsg_S2C_GetLanternBaseInfoResult)msg;
		LanternData.SerializeLanternData(m);
		// Lantern data is serialized first so it is in place before the lantern world switch
		// begins.
		MainCoroutine.mainCoroutine.StartCoroutine(SwitchToLanternWorld());
	}
	
	#endregion

	private void OnGetLanternNewVitNotice(GameMsgBase msg)
	{
		GameMsg_S2C_GiveVitToFriendNotice m = (GameMsg_S2C_GiveVitToFriendNotice)msg;
		LanternVitFriendInfo info = new LanternVitFriendInfo();
		info.m_nFriendRoleID = m.m_nRoleId;
		info.m_UserName = m.m_RoleName;
		info.m_nGetVitNum = m.m_nGetVitNum;
		
		// The gift is queued as a Function-type message box aimed at the lantern world window.
		MsgBoxData.AddMsg(MsgBoxInfoType.Function,UIFlag.UI_LanternWorld,info,MsgBoxConst.Function_LanternVit);
	}
}
