/*
 * Holds the client's state for one studio session in static fields and drives what is shown in it.
 * SerializeStudio fills the roster from a server message with guests, owned group actions and
 * NPCs. CreateStudioPlayer and CreateStudioNPC then build the models as coroutines, and
 * EnterStudioPlayer and OutStudioPlayer keep the roster and positions in step as players come and
 * go. Animation moves between a single-action phase and a group-action phase tracked by
 * mGroupActionIndex, where 0 means no group action is loaded. Assigning StudioState, and roster
 * changes, re-layer guests and call ResetMulitCamera, which fires CallBackEvent and resets body
 * scale. DestroyStudio clears the session and keeps only the main player's model.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Studio;
using LoveDance.Client.Data;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.Tips;

public class StudioData {
	public delegate void CallBack ();
	/// <summary>
	/// Fired from ResetMulitCamera, before the role scale goes back to 1.
	/// </summary>
	public static event CallBack CallBackEvent;
	// 基础信息
	public static uint m_StudioId = 0; //工作室Id
	public static string m_StudioName = string.Empty; //工作室名称
	public static StudioType m_StudioType = StudioType.None; //工作室类型
	public static bool m_IsCreatingStudio = false;//工作室是否正在创建
	public static StudioPlayerInfo m_Me = null; //自己
	public static float m_StudioTimeRemain = 0.0f; //时间
	public static ushort m_StudioCurtainID;
	/// <summary>
	/// True for Multiple, Lover and Star studios. False for Single, None and any other value.
	/// </summary>
	public static bool BeginGroup {
		get{
			bool begin = false;
			switch (m_StudioType) {
			case StudioType.Single:
				begin = false;
				break;
			case StudioType.Multiple:
				begin = true;
				break;
			case StudioType.Lover:
				begin = true;
				break;
			case StudioType.Star:
				begin = true;
				break;
			default:
				break;
			}
			return begin;
		}
	}
	private static StudioState m_StudioState = StudioState.Free; //工作室状态
	/// <summary>
	/// Every assignment re-layers the guests and resets camera and scale, even when the value is
	/// unchanged. In SerializeStudio it is assigned after the roster is cleared, so that call
	/// re-layers no guests.
	/// </summary>
	public static StudioState StudioState{
		get{ return m_StudioState;}
		set{
			m_StudioState = value;
			SetAllGuestLayer();
			ResetMulitCamera();
		}
	}
	public static bool m_StudioBegin = false; //是否开始了工作室
	public static bool m_ShowTitle = true;
	public static bool m_ShowPetTitle = true;
	/// <summary>
	/// Roster of real players and NPCs. NPC entries use their list index as key, and
	/// AddStudioPlayer replaces any entry that has the same key.
	/// </summary>
	private static Dictionary<uint, StudioPlayerInfo> mStudioPlayerDic = new Dictionary<uint, StudioPlayerInfo>();
	/// <summary>
	/// Holds logic objects only for other players created in SerializeStudio. The main player, NPCs
	/// and later arrivals from EnterStudioPlayer are not added.
	/// </summary>
	public static List<PlayerBase> m_StudioPlayer = new List<PlayerBase>(); //工作室玩家列表
	
	/// <summary>
	/// Kept free of duplicates by AddOwnedGroupAction.
	/// </summary>
	public static List<ushort> m_OwnedGroupAction = new List<ushort>();//我拥有的集体动作Id
	#region StudioSceneData
	/// <summary>
	/// Advanced by ref through the main player's PlayNextAnimation. NPCs only get a copy of it.
	/// </summary>
	private static byte mIndividualIndex = 0;
	/// <summary>
	/// 0 means no group action is loaded. It is set only after group clips finish loading and is
	/// set back to 0 by LoadSingleAnimation.
	/// </summary>
	private static byte mGroupActionIndex = 0;
	#endregion
	#region GroupActionData
	//工作室转换缓冲
	private static Dictionary<int, StudioPlayerInfo> mCachePlayer = new Dictionary<int, StudioPlayerInfo>();
	/// <summary>
	/// NPCs waiting for CreateStudioNPC to build their models. That method clears the list
	/// afterwards.
	/// </summary>
	private static List<StudioPlayerInfo> mCacheNPC = new List<StudioPlayerInfo>();
	#endregion
	
	#region PlayerScale
	/// <summary>
	/// Accumulated body scale shared by the studio models, kept within m_MinScale..m_MaxScale by
	/// SetPlayerScale.
	/// </summary>
	private static float m_RoleScale = 1.0f;
	private static readonly float m_MinScale = 0.5f;
	private static readonly float m_MaxScale = 2.5f;
	#endregion
	#region  StudioInfo
	/// <summary>
	/// m_StudioPlayer and m_OwnedGroupAction are appended to and not cleared here. A previous
	/// session must therefore have been ended with DestroyStudio before this runs.
	/// </summary>
	public static void SerializeStudio (StudioMsgInfo studioMsgInfo)
	{
		mStudioPlayerDic.Clear();
		m_StudioId = studioMsgInfo.m_nStudioId;
		m_StudioName = studioMsgInfo.m_strStudioName;
		m_StudioType = (StudioType)studioMsgInfo.m_nStudioType;
		m_StudioTimeRemain = (float)studioMsgInfo.m_nStudioTimeRemain;
		m_StudioCurtainID = studioMsgInfo.m_StudioCurtainID;
		StudioState = StudioState.Free;
		//玩家列表
		List<StudioMsgPlayer> guestArray = studioMsgInfo.m_GuestList;
		int guestCount = guestArray.Count;
		for (int i = 0; i < guestCount; i++) {
			StudioMsgPlayer msgPlayer = guestArray[i];
			if(msgPlayer != null) {
				StudioPlayerInfo info = new StudioPlayerInfo();
				info.m_nRoleId = msgPlayer.m_nRoleId;
				info.m_strRoleName = msgPlayer.m_strRoleName;
				info.m_Position = msgPlayer.m_nPos;
				info.m_bHost = msgPlayer.m_bHost;
				info.m_State = msgPlayer.m_State;
				info.m_bIsVip = msgPlayer.m_bIsVip;
				info.m_VipLevel = msgPlayer.m_VipLevel;
				AddStudioPlayer(info);
				
				PlayerBase player = null;
				// m_Me is taken from the dictionary entry just added, so it is the same object as
				// info for the main player.
				if(info.m_nRoleId > 0 && CommonLogicData.IsMainPlayer(info.m_nRoleId)) {
					m_Me = mStudioPlayerDic[info.m_nRoleId];
				}
				// The main player reuses CommonLogicData.MainPlayer instead of getting a new logic
				// object, and its medal icons are hidden while in the studio.
				if(m_Me == info) {
					player = CommonLogicData.MainPlayer;
					PetData.RefashPlayerEquipedPetLayer(player.RoleAttr.RoleID, GameLayer.Player);
					if(player.RoleTitle != null) {
						player.RoleTitle.EnableMedalIcons(false);
					}
				} else {
					player = PlayerManager.CreateLogic(msgPlayer.GetBriefAttr(),true,msgPlayer.m_ItemPacket,msgPlayer.m_GenePacket);
					PetData.CreatePlayerPetLogic(msgPlayer.m_PlayerPet, player.RoleAttr.RoleID, player.RoleAttr.RoleName);
					m_StudioPlayer.Add(player);
				}
				info.m_Player = player;
			} else {
				Debug.LogError("StudioData SerializeStudio failed.StudioMsgPlayer can not be null.");
			}
		}
		List<ushort> GroupArray = studioMsgInfo.m_OwnedGroupAction;
		int GroupCount = GroupArray.Count;
		for (int i = 0; i < GroupCount; i++) {
			AddOwnedGroupAction(GroupArray[i]);
		}
		
		mCacheNPC.Clear();
		int npcCount = studioMsgInfo.m_NPCList.Count;
		for (int i = 0; i < npcCount; i++)
		{
			StudioMsgNPCInfo msgNPC = studioMsgInfo.m_NPCList[i];
			StudioPlayerInfo npcInfo = new StudioPlayerInfo();
			npcInfo.SetCloths(msgNPC.m_strFace,
			                  msgNPC.m_strHair,
			                  msgNPC.m_strCloth, 
			                  msgNPC.m_strGloves, 
			                  msgNPC.m_strHeadwear, 
			                  msgNPC.m_strRighthand, 
			                  msgNPC.m_strLefthand, 
			                  msgNPC.m_strShoes, 
			                  msgNPC.m_strShoulders, 
			                  msgNPC.m_strSuit, 
			                  msgNPC.m_strLeg);
			// The NPC's role id, in both the info and its BriefAttr, is its list index. Its
			// position continues after the entries counted so far. For example, with 2 guests the
			// first NPC gets position 2, and the next one gets 3 once the first is added.
			npcInfo.m_nRoleId = (uint)i;
			npcInfo.m_strRoleName = msgNPC.m_strName;
			npcInfo.m_bHost = false;
			npcInfo.m_Position = (byte)mStudioPlayerDic.Count;
			npcInfo.m_PlayerType = StudioPlayerType.NPC;
			BriefAttr attr = msgNPC.GetBriefAttr();
			attr.m_nRoleID = (uint)i;
			npcInfo.m_Player = PlayerManager.CreateLogic(attr,true,null,null);
			AddStudioPlayer(npcInfo);
			mCacheNPC.Add(npcInfo);
		}
		// In a Star studio with a boy main player, the main player takes position 1 and the first
		// girl NPC found takes position 0. A girl main player leaves every position unchanged.
		if(m_StudioType == StudioType.Star && m_Me!= null)
		{
			bool isBoy = m_Me.m_Player.RoleAttr.IsBoy;
			if (isBoy) {
				StudioPlayerInfo femaleInfo = GetFirstOppositeSexNPC(isBoy);
				if(femaleInfo!=null)
				{
					m_Me.m_Position = 1;
					femaleInfo.m_Position = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the first NPC, in dictionary enumeration order, whose sex differs from hostSex, or
	/// null if there is none.
	/// </summary>
	private static StudioPlayerInfo GetFirstOppositeSexNPC(bool hostSex)
	{
		foreach (var item in mStudioPlayerDic) {
			if(item.Value.m_PlayerType == StudioPlayerType.NPC &&
			   item.Value.m_Player.RoleAttr.IsBoy != hostSex)
			{
				return item.Value;
			}
		}
		return null;
	}

	/// <summary>
	/// Builds physics for every non-main player and their pets at the same time. It collects the
	/// enumerators, then each frame advances each one a step and drops finished ones until none are
	/// left. The first step runs only after one yielded frame.
	/// </summary>
	public static IEnumerator CreateStudioPlayer ()
	{
		List<IEnumerator> createlist = new List<IEnumerator>();
		int playerCount = m_StudioPlayer.Count;
		for (int i = 0; i < playerCount; i++) {
			PlayerBase player = m_StudioPlayer[i];
			if(player != null) {
				if(!CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
				{
					IEnumerator itor = player.CreatePhysics(true, PhysicsType.Player);
					createlist.Add(itor);

					itor = PetData.CreatePlayerPetPhysics(player.RoleAttr.RoleID, GameLayer.Player);
					createlist.Add(itor);
				}
			} else {
				Debug.LogError("StudioData CreateStudioPlayer failed.NewPlayer can not be null.");
			}
		}
		while (createlist.Count != 0)
		{
			yield return null;
			for (int i = 0; i < createlist.Count; i++)
			{
				if(!createlist[i].MoveNext())
				{
					createlist.RemoveAt(i);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Builds NPC models one after another with the clothes set in SerializeStudio, yielding a
	/// frame per step, then empties the NPC cache.
	/// </summary>
	public static IEnumerator CreateStudioNPC()
	{
		int npcCount = mCacheNPC.Count;
		for (int i = 0; i < npcCount; i++)
		{
			StudioPlayerInfo info = mCacheNPC[i];
			if(info != null) {
				PlayerBase player = info.m_Player;
				if(player != null && !CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID)) {
					IEnumerator itor = player.CreatePhysics(true, info.m_Cloths);
					while( itor.MoveNext()) {
						yield return null;
					}
				}
			} else {
				Debug.LogError("StudioData CreateStudioNPC failed.PlayerBase can not be null.");
			}
		}
		mCacheNPC.Clear();
	}
	
	public static void EnterStudioPlayer (StudioMsgPlayer msgPlayer)
	{
		// Arrivals are ignored once the roster has 5 or more entries, and NPCs count toward that.
		if (mStudioPlayerDic.Count > 4) {
			return;
		}
		PlayerBase player = PlayerManager.CreateLogic(msgPlayer.GetBriefAttr(),true,msgPlayer.m_ItemPacket,msgPlayer.m_GenePacket);
		PetData.CreatePlayerPetLogic(msgPlayer.m_PlayerPet, player.RoleAttr.RoleID, player.RoleAttr.RoleName);
		if(player != null){
			StudioPlayerInfo info = new StudioPlayerInfo();
			info.m_nRoleId = msgPlayer.m_nRoleId;
			info.m_strRoleName = msgPlayer.m_strRoleName;
			info.m_bHost = msgPlayer.m_bHost;
			info.m_Player = player;
			info.m_State = msgPlayer.m_State;
			info.m_bIsVip = msgPlayer.m_bIsVip;
			info.m_VipLevel = msgPlayer.m_VipLevel;

			// The host always takes 0. With a host present, the next slot is the current count, so
			// host plus 2 guests gives 3. Without a host, count+1 keeps 0 free, so guests at 1 and
			// 2 give 3.
			if(info.m_bHost) {
				info.m_Position = 0;
			}else if(HostInStudio()) {
				info.m_Position = (byte)(mStudioPlayerDic.Count);
			}else {
				info.m_Position =(byte)( mStudioPlayerDic.Count + 1 );
			}
			MainLogic.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Studio_TipEnterStudioPlayer",string.Empty,
			                    info.m_strRoleName)); 
			
			AddStudioPlayer(info);
			if(CSceneBehaviour.Current != null) {
				StudioScene scene = CSceneBehaviour.Current.gameObject.GetComponent<StudioScene>();
				if( scene != null) {
					scene.NewPlayerEnter(info, true);
					MainCoroutine.mainCoroutine.StartCoroutine(player.CreatePhysics(true, PhysicsType.Player));
					MainCoroutine.mainCoroutine.StartCoroutine(PetData.CreatePlayerPetPhysics(player.RoleAttr.RoleID, GameLayer.Player));
				} else {
					// With no StudioScene loaded, the player is parked by role id until
					// CreateCacheRoomPlayer runs.
					mCachePlayer[(int)info.m_nRoleId] = info;
				}
			} else {
				mCachePlayer[(int)info.m_nRoleId] = info;
			}
		}
		ResetMulitCamera();
	}
	/// <summary>
	/// Needs CSceneBehaviour.Current to be set. Physics is started even if that scene has no
	/// StudioScene. The cache is emptied afterwards.
	/// </summary>
	public static void CreateCacheRoomPlayer()
	{
		foreach (var item in  mCachePlayer){
			PlayerBase player = item.Value.m_Player;
			StudioScene scene = CSceneBehaviour.Current.gameObject.GetComponent<StudioScene>();
			if( scene != null) {
				scene.NewPlayerEnter(item.Value, true);
			}
			MainCoroutine.mainCoroutine.StartCoroutine(player.CreatePhysics(true, PhysicsType.Player));
			MainCoroutine.mainCoroutine.StartCoroutine(PetData.CreatePlayerPetPhysics(player.RoleAttr.RoleID, GameLayer.Player));
		}
		mCachePlayer.Clear();
	}

	/// <summary>
	/// Waits until studio creation finishes. A leaving main player is not removed here. If the
	/// group phase has begun, the current group action is reloaded for the remaining roster.
	/// </summary>
	public static IEnumerator OutStudioPlayer (uint roleId)
	{
		while( m_IsCreatingStudio) {
			yield return null;
		}
		if(!CommonLogicData.IsMainPlayer(roleId))
		{
			StudioPlayerInfo info = GetStudioPlayer(roleId);

			if (info != null) {
				MainLogic.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Studio_TipOutStudioPlayer",string.Empty,
				                    info.m_strRoleName)); 
				mCachePlayer.Remove((int)roleId);
				// Runs while the leaver is still in the roster. The leaver is not shifted, because
				// its own position is not greater than itself.
				RefreshPlayerPos(info.m_Position, info.m_bHost);

				PlayerBase player = info.m_Player;
				if(player != null) {
					RemoveStudioPlayer(roleId);
					MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(player));
				}
			}
			
			ChangePlayerPosition(StudioState);
		}
		if (m_StudioBegin){
			MainCoroutine.mainCoroutine.StartCoroutine(PlayGroupAnimation (mGroupActionIndex));
		}

		ResetMulitCamera();
	}
	
	/// <summary>
	/// Destroys the player model completely before starting on that player's pets.
	/// </summary>
	private static IEnumerator DestoryPlayerAsync(PlayerBase newPlayer)
	{
		IEnumerator itor = newPlayer.DestroyPlayer();
		while(itor.MoveNext()) {
			yield return null;
		}
		itor = PetData.DestoryPlayerPets(newPlayer.RoleAttr.RoleID);
		while(itor.MoveNext()) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Closes the gap left by a non-host. For example, if the leaver was at 1 and others are at 2
	/// and 3, they move to 1 and 2. When the host leaves, nobody moves and 0 stays free.
	/// </summary>
	private static void RefreshPlayerPos(byte pos, bool isHost)
	{
		if(!isHost) {
			foreach (StudioPlayerInfo item in mStudioPlayerDic.Values) {
				if(item.m_Position > pos) {
					item.m_Position --;
				}
			}
		}
	}

	#endregion
	
	#region PlayerData
	public static void ShowPlayerTitles(bool bShow)
	{
		m_ShowTitle = bShow;
		foreach (StudioPlayerInfo item in mStudioPlayerDic.Values) {
			PlayerBase player = item.m_Player;
			if(player != null && player.RoleTitle != null) {
				player.RoleTitle.EnableTitle(bShow);
			}
		}
	}

	/// <summary>
	/// Reads the equipped pet of every roster entry, including NPCs.
	/// </summary>
	public static void ShowPetTitle(bool isShow)
	{
		m_ShowPetTitle = isShow;
		foreach (StudioPlayerInfo item in mStudioPlayerDic.Values) {
			PlayerBase player = item.m_Player;
			Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
			if(pet != null && pet.PetTitle != null) {
				pet.PetTitle.gameObject.SetActive(isShow);
			}
		}
	}


	#endregion
	
	#region StudioState
	/// <summary>
	/// The host decides the phase from StudioState, where Free means the single-action phase. A
	/// guest decides from its own m_State, where 0 means not ready.
	/// </summary>
	public static void SwitchState ()
	{
		bool isSingleState = true;
		if(m_Me.m_bHost) {
			isSingleState = StudioState == StudioState.Free ? true : false;
		}else{
			isSingleState = m_Me.m_State == 0 ? true : false;
		}
		
		//单人动作阶段
		if(isSingleState) {
			ChangePlayerPosition(StudioState);
			MainCoroutine.mainCoroutine.StartCoroutine(LoadSingleAnimation());
		} else {
			LoadingControl.ShowLoading(true);
			RemoveSingleAction();
			LoadingControl.ShowLoading(false);
		}
		//切换回单人动作阶段时，如果集体动作已开始，则停止集体动作
		if(StudioState == StudioState.Free && m_StudioBegin)
		{
			if(mGroupActionIndex != 0)
			{	
				RemoveGroupAction ();
				PlayerDefaultAnimation();//默认动作
			}
			ChangePlayerPosition(StudioState);
		}
		// Set last, so it records whether the studio is in Ready after this switch.
		m_StudioBegin = m_StudioState == StudioState.Ready? true : false;
	}
	
	public static void ReturnToStudio()
	{
		// Replays the current group action when one is loaded.
		if(mGroupActionIndex != 0)
		{
			MainCoroutine.mainCoroutine.StartCoroutine(PlayGroupAnimation (mGroupActionIndex));
		}
	}
	#endregion
	
	#region PlayerPosition
	public static void ChangePlayerPosition (StudioState state)
	{
		//player
		StudioScene scene = null;
		if(CSceneBehaviour.Current != null) {
			scene = CSceneBehaviour.Current.gameObject.GetComponent<StudioScene>();
		}
		if(scene != null) {
			// Default positions are used while Free or when no group action is loaded. Otherwise
			// the group-action layout is used.
			if(state == StudioState.Free || mGroupActionIndex == 0) {
				scene.ResetPlayerPostion ();
			} else {
				scene.PlayGroupActionPostion ();
			}
		}
	}
	
	#endregion
	
	#region StudioModel
	
	/// <summary>
	/// Clips are loaded for the main player's sex only. The yield return 2 waits one frame, as null
	/// does, before ResetMulitCamera.
	/// </summary>
	public static IEnumerator LoadSingleAnimation(){
		
		LoadingControl.ShowLoading(true);
		RemoveGroupAction();
		// 载入单人表情
		List <string> singleAction = LoveDance.Client.Data.StaticData.StudioInfoMgr.GetSingleActionList();
		IEnumerator itor = AnimationLoader.LoadStudioSceneSingleAnimation(singleAction, CommonLogicData.MainPlayer.RoleAttr.IsBoy);
		while(itor.MoveNext())
		{
			yield return null;
		}

		AddSingleAction();
		//默认动作
		if(mGroupActionIndex != 0) {
			PlayerDefaultAnimation();
			mGroupActionIndex = 0;
		}
		LoadingControl.ShowLoading(false);
		SetAllGuestLayer();
		yield return 2;
		ResetMulitCamera();
	}

	private static void PlayerDefaultAnimation () {
		foreach (StudioPlayerInfo item in mStudioPlayerDic.Values) {
			if(item != null) {
				PlayerStudioStyle style = item.CurrentStudioStyle;
				if(style != null) {
					style.PlayerDefaultAnimation();
				}
			}
		}
	}

	/// <summary>
	/// In a Lover studio with a couple record whose m_nSmallRoleId is nonzero, that role counts as
	/// Female and everyone else as Male, whatever the model's sex. Otherwise IsBoy decides.
	/// </summary>
	public static Sex_Type GetPlayerSexType(PlayerBase player)
	{
		Sex_Type sexType = (Sex_Type)((player.RoleAttr.IsBoy ? (int)Sex_Type.Male : (int)Sex_Type.Female));
		if(m_StudioType == StudioType.Lover && CoupleData.m_HasCouple) {
			CoupleInfo coupleInfo = CoupleData.m_MyCoupleInfo;
			if(coupleInfo != null && coupleInfo.m_nSmallRoleId != 0) {
				if(coupleInfo.m_nSmallRoleId == player.RoleAttr.RoleID) {
					sexType = (Sex_Type)(Sex_Type.Female);
				} else {
					sexType = (Sex_Type)(Sex_Type.Male);
				}
			}
		}
		return sexType;
	}


	/// <summary>
	/// Builds one clip name per roster entry, made of a gender prefix and the name StudioInfoMgr
	/// gives for this index and position. In Lover studios the position is 0 for male and 1 for
	/// female.
	/// </summary>
	public static IEnumerator PlayGroupAnimation (byte index)
	{
		RemoveGroupAction ();
		List<string> groupActions = new List<string>();
		foreach (KeyValuePair<uint , StudioPlayerInfo> kvp in GetStudioPlayers()) {
			Sex_Type sexType = GetPlayerSexType(kvp.Value.m_Player);
			string gender = sexType == Sex_Type.Male ? AnimationLoader.StudioMultiBoy : AnimationLoader.StudioMultiGirl;
			byte pos = kvp.Value.m_Position;
			if(m_StudioType == StudioType.Lover)
			{
				pos = (byte)(sexType == Sex_Type.Male ? 0 : 1);
			}
			string clipName =gender + LoveDance.Client.Data.StaticData.StudioInfoMgr.GetGroupActionNameByPos (index, pos);
			groupActions.Add(clipName);
		}

		IEnumerator itor = AnimationLoader.LoadStudioSceneGroupAnimation(groupActions);
		while(itor.MoveNext())
		{
			yield return null;
		}
		// Set before ChangePlayerPosition so that it selects the group layout instead of the
		// default one.
		mGroupActionIndex = index;
		ChangePlayerPosition (StudioState);
		AddGroupAction(index);
		ChangeGroupAction (index);
		yield return 2;
		ResetMulitCamera();
	}
	
	
	/// <summary>
	/// In Star studios each NPC advances from a copy of mIndividualIndex, so they all start from
	/// the same value. Only the main player's step, which runs afterwards, advances the shared
	/// index.
	/// </summary>
	public static IEnumerator ChangeIndividualAction(){
		
		if(m_StudioType == StudioType.Star) {
			foreach (StudioPlayerInfo item in mStudioPlayerDic.Values) {
				if(item != null && item.m_PlayerType == StudioPlayerType.NPC) {
					byte index = mIndividualIndex;
					PlayerStudioStyle style = item.CurrentStudioStyle;
					if(style != null) {
						style.PlayNextAnimation(ref index);
					}
					yield return 2;
				}
			}
		}
		if(m_Me != null) {
			PlayerStudioStyle style = m_Me.CurrentStudioStyle;
			if(style != null) {
				style.PlayNextAnimation(ref mIndividualIndex);
			}
			yield return 2;
			ResetMulitCamera();
		}
		
	}
	
	public static void ChangeGroupAction (byte mIndex){
		//玩家
		foreach (StudioPlayerInfo item in mStudioPlayerDic.Values) {
			if(item != null) {
				PlayerStudioStyle style = item.CurrentStudioStyle;
				if(style != null) {
					style.PlayerGroupAnimation(mIndex, item, m_StudioType);
				}
			}
		}
	}

	public static void AddGroupAction (byte index)
	{
		foreach (StudioPlayerInfo item in mStudioPlayerDic.Values) {
			if(item != null) {
				PlayerStudioStyle style = item.CurrentStudioStyle;
				if(style != null) {
					style.AddGroupAnimation(index, item, m_StudioType);
				}
			}
		}
	}
	
	
	private static void RemoveSingleAction ()
	{
		//玩家
		foreach (StudioPlayerInfo item in mStudioPlayerDic.Values) {
			if(item != null) {
				PlayerStudioStyle style = item.CurrentStudioStyle;
				if(style != null) {
					style.RemoveIndividualAnimation ();
				}
			}
		}
	}
	
	private static  void RemoveGroupAction ()
	{
		foreach (StudioPlayerInfo item in mStudioPlayerDic.Values) {
			if(item != null) {
				PlayerStudioStyle style = item.CurrentStudioStyle;
				if(style != null) {
					style.RemoveGroupAnimation ();
				}
			}
		}
	}
	
	/// <summary>
	/// Expects m_Me and its style to be set. NPCs get individual animations only in Star studios.
	/// </summary>
	public static void AddSingleAction ()
	{
		PlayerStudioStyle style = m_Me.CurrentStudioStyle;
		style.AddIndividualAnimation ();
		if(m_StudioType == StudioType.Star) {
			foreach (StudioPlayerInfo item in mStudioPlayerDic.Values) {
				if(item.m_PlayerType == StudioPlayerType.NPC) {
					PlayerStudioStyle npcStyle = item.CurrentStudioStyle;
					if(npcStyle != null) {
						npcStyle.AddIndividualAnimation();
					}
				}
			}
		}
	}

	#endregion
	
	#region CurtainModel
	
	//切换幕布影像
	public static void ChangeCurtain () {
		StudioScene scene = null;
		
		if(CSceneBehaviour.Current != null) {
			scene = CSceneBehaviour.Current.gameObject.GetComponent<StudioScene>();
		}
		if(scene != null) {
			scene.ToSequenceCurtain(m_StudioType);
		}
	}
	
	public static void ChangeCurtain (byte index) {
		StudioScene scene = null;
		if(CSceneBehaviour.Current != null) {
			scene = CSceneBehaviour.Current.gameObject.GetComponent<StudioScene>();
		}
		if(scene != null) {
			scene.ChangeCurtain(m_StudioType, index);
		}
	}

	/// <summary>
	/// Returns 0 when no StudioScene is loaded.
	/// </summary>
	public static ushort GetNextCurtainID ()
	{
		StudioScene scene = null;
		if (CSceneBehaviour.Current != null) {
			scene = CSceneBehaviour.Current.gameObject.GetComponent<StudioScene>();
		}
		if (scene != null) {
			return scene.GetNextCurtainID();
		}
		return 0;
	}

	#endregion
	
	#region Leave
	
	/// <summary>
	/// Waits until studio creation finishes, and clears the studio data before starting the return
	/// to the world.
	/// </summary>
	public static IEnumerator QuitStudio ()
	{
		while (m_IsCreatingStudio) {
			yield return null;
		}
		BackToWorldData dataBTW = new BackToWorldData();
		// 提示
		dataBTW.m_strTips = RoomData.QuitTips();
		
		DestroyStudio ();
		
		IEnumerator itor = MainLogic.BackToWorld(UIFlag.UI_Studio_Create, dataBTW);
		while(itor.MoveNext())
		{
			yield return null;
		}
	}
	#endregion
	
	#region StudioUtility
	//判断角色是否是工作室主人
	public static bool IsHost (uint roleId)
	{
		bool isHost = false;
		StudioPlayerInfo info = GetStudioPlayer(roleId);
		if(info != null) {
			isHost = info.m_bHost;
		}
		return isHost;
	}
	//销毁工作室数据
	public static void DestroyStudio ()
	{
		m_StudioId = 0;
		m_StudioName = string.Empty;
		m_Me = null;
		mIndividualIndex = 0;
		m_StudioBegin = false;
		m_StudioType = StudioType.None;
		
		foreach (uint roleID in mStudioPlayerDic.Keys) {
			StudioPlayerInfo msgPlayer = mStudioPlayerDic[roleID] as StudioPlayerInfo;
			PlayerBase player = msgPlayer.m_Player;
			if(msgPlayer != null && player != null) {
				//是自己的还原 其他的销毁
				if(CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID)) {
					// The main player is restored for the world. Its title and medals come back,
					// rotation and position are reset, and scale goes to 1, or 1.058 for boys. Its
					// pet is moved next to it on the pet layer.
					player.RoleTitle.EnableTitle(true);
					player.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
					player.transform.position = Vector3.zero;
					player.transform.localScale = Vector3.one;
					if(player.RoleAttr.IsBoy)
					{
						player.transform.localScale = Vector3.one * 1.058f;
					}
					player.RoleTitle.EnableMedalIcons(true);

					Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
					if(pet != null) {
						pet.SetPetPosition(player.transform.position + CommonDef.PET_POSITION_OFFSET);
						pet.RefreshPetLayer(GameLayer.Pet);
					}
				}else{
					msgPlayer = null;
					// Other models are destroyed over later frames, while both roster collections
					// are cleared at once.
					MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(player));
				}
			}
		}
		m_StudioPlayer.Clear ();
		mStudioPlayerDic.Clear();
		
		m_OwnedGroupAction.Clear();
		mCacheNPC.Clear();
	}
	
	public static StudioPlayerInfo GetStudioPlayer (uint roleId)
	{
		if(mStudioPlayerDic.ContainsKey(roleId)) {
			return mStudioPlayerDic[roleId];
		}
		return null;
	}
	
	/// <summary>
	/// When several entries share a position, the last one enumerated wins. Returns null when none
	/// match.
	/// </summary>
	public static StudioPlayerInfo GetPlayerInfoByPos (byte pos)
	{
		StudioPlayerInfo player = null;
		foreach (KeyValuePair<uint,StudioPlayerInfo> kvp in mStudioPlayerDic) {
			if(kvp.Value.m_Position == pos) {
				player = kvp.Value;
			}
		}
		return player;
	}

	/// <summary>
	/// Returns the live roster, so changes made by callers change the studio state.
	/// </summary>
	public static Dictionary<uint,StudioPlayerInfo> GetStudioPlayers()
	{
		return mStudioPlayerDic;
	}

	/// <summary>
	/// Lists everyone except the main player, sorted by position. m_Me must be set whenever the
	/// roster is non-empty, and SortedDictionary.Add throws if two guests share a position.
	/// </summary>
	public static SortedDictionary<byte, StudioPlayerInfo> GetStudioGuestsPos ()
	{
		SortedDictionary<byte, StudioPlayerInfo> guestList = new SortedDictionary<byte, StudioPlayerInfo>();
		foreach (StudioPlayerInfo item in mStudioPlayerDic.Values) {
			if(item.m_nRoleId != m_Me.m_nRoleId)
			guestList.Add(item.m_Position, item);
		}
		return guestList;
	}

	/// <summary>
	/// Replaces any existing entry for the same role id instead of throwing.
	/// </summary>
	private static void AddStudioPlayer(StudioPlayerInfo info)
	{
		if(mStudioPlayerDic.ContainsKey(info.m_nRoleId)) {
			mStudioPlayerDic.Remove(info.m_nRoleId);
		}
		mStudioPlayerDic.Add(info.m_nRoleId, info);
	}
	
	private static void RemoveStudioPlayer(uint roleId)
	{
		mStudioPlayerDic.Remove(roleId);
	}
	
	/// <summary>
	/// A state of 0 shows the cancel hint and any other value shows the prepare hint. Hints are
	/// shown only when the main player is host.
	/// </summary>
	public static void UpdatePlayerState(uint roleId, byte state)
	{
		StudioPlayerInfo info = GetStudioPlayer(roleId);
		if(info != null) {
			if(m_Me.m_bHost) {
				string value = string.Empty;
				if(state == 0) {
					value = "Studio_TipCancelPrepareStudioPlayer";
				} else {
					value = "Studio_TipPrepareStudioPlayer";
				}
				MainLogic.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent(value, string.Empty, info.m_strRoleName)); 
			}
			info.m_State = state;
		}
	}

	/// <summary>
	/// True when every entry other than the main player has state 1. An empty guest list also gives
	/// true.
	/// </summary>
	public static bool AllReady ()
	{
		bool allReady = true;
		foreach (KeyValuePair<byte, StudioPlayerInfo> item in GetStudioGuestsPos()) {
			allReady &= item.Value.m_State == 1;
		}
		return allReady;
	}

	private static bool HostInStudio()
	{
		foreach (StudioPlayerInfo item in mStudioPlayerDic.Values) {
			if(item.m_bHost) {
				return true;
			}
		}
		return false;
	}
	
	public static bool HasGroupAction (ushort groupAcitonId)
	{
		return m_OwnedGroupAction.Contains(groupAcitonId);
	}
	
	public static void AddOwnedGroupAction (ushort groupActionId)
	{
		if(!HasGroupAction(groupActionId)) {
			m_OwnedGroupAction.Add(groupActionId);
		}
	}

	#endregion
	#region PlayerScale
	public static void ResetMulitCamera ()
	{
		if(CallBackEvent != null) {
			CallBackEvent();
		}
		// Resetting to 1.0 and then adding 0 applies the default scale to the models.
		m_RoleScale = 1.0f;
		SetPlayerScale(0);
	}
	
	#region GuestLayerTime
	public static void SetAllGuestLayer ()
	{
		foreach (KeyValuePair<byte, StudioPlayerInfo> item in GetStudioGuestsPos()) {
			SetGuestLayer(item.Value.m_Player);
		}
	}
	
	/// <summary>
	/// The main player is skipped. Ready moves guests, titles and pets to the normal Player layers
	/// and enables the pivot. Any other state moves them to the studio layers, straightens the
	/// title and disables the pivot.
	/// </summary>
	private static void SetGuestLayer (PlayerBase player)
	{
		if(player == null || player == CommonLogicData.MainPlayer) {
			return;
		}
		if(m_StudioState == StudioState.Ready) {
			player.gameObject.SetLayer(GameLayer.Player, true, GameLayer.StudioPlayer);
			player.RoleTitle.GameObject.SetLayer(GameLayer.Player_Title, true, GameLayer.StudioPlayer_Title);
			player.SetCurrentLayer(GameLayer.Player);
			player.RolePivot.enabled = true;
			PetData.RefashPlayerEquipedPetLayer(player.RoleAttr.RoleID, GameLayer.Player);
		} else {
			player.gameObject.SetLayer(GameLayer.StudioPlayer, true, GameLayer.Player);
			player.RoleTitle.GameObject.SetLayer(GameLayer.StudioPlayer_Title, true, GameLayer.Player_Title);
			player.SetCurrentLayer(GameLayer.StudioPlayer);
			player.RoleTitle.GameObject.transform.parent.localRotation = Quaternion.Euler(Vector3.zero);
			player.RolePivot.enabled = false;
			PetData.RefashPlayerEquipedPetLayer(player.RoleAttr.RoleID, GameLayer.StudioPlayer);
		}
		
	}
	#endregion
	/// <summary>
	/// Adds the delta and then clamps, so 2.3 plus 0.5 ends at 2.5. Outside Ready only the main
	/// player is scaled. In Ready every roster entry, NPCs included, is scaled.
	/// </summary>
	public static void SetPlayerScale (float scale)
	{
		m_RoleScale += scale;
		m_RoleScale = Mathf.Clamp(m_RoleScale,m_MinScale, m_MaxScale);
		if(m_StudioState != StudioState.Ready){
			if(m_Me != null) {
				m_Me.m_Player.SetBodyScale(m_RoleScale);
			}
		}else{
			foreach (KeyValuePair<uint, StudioPlayerInfo> item in mStudioPlayerDic) {
				if(item.Value != null) {
					item.Value.m_Player.SetBodyScale(m_RoleScale);
				}
			}
		}
	}

	#endregion
}
