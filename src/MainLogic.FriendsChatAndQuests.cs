/*
 * Turns server replies about friends, the black list, chat, mail, recharge, the mall, quests,
 * invitations and rewards into client data updates and UI prompts, as handlers of the MainLogic
 * partial class. Most handlers cast the incoming GameMsgBase to one concrete reply type, so each
 * must be bound only to the message it expects. They copy fields into FriendData, ChatData,
 * QuestData, MallGoodsData and similar stores, and queue notices through MsgBoxData or show tips
 * boxes. Error replies go to TipsBoxMgr with the server's error key looked up in SystemTips, while
 * successes usually add a system chat hint.
 */
using System;
using System.Collections.Generic;
using LoveDance.Client.Data;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network.Chat;
using UnityEngine;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Invite;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Logic.Chat;
using LoveDance.Client.Logic.Quest;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Logic.Charge;
using LoveDance.Client.Logic.LevelUpReward;


//主要用于消除UI与逻辑的耦合
public partial class MainLogic : NetMonoBehaviour
{
		#region blacklist
		
		void OnBlackListAddSucc (GameMsgBase pMsg)
		{
				GameMsg_S2C_AddBlackListSuc msg = (GameMsg_S2C_AddBlackListSuc)pMsg;
		
				// The network-side friend record is wrapped in a fresh FriendInfo so the black
				// list stores the client-side form rather than the message object.
				LoveDance.Client.Network.Friend.FriendMsgInfo friend = msg.m_FriendInfo;
				LoveDance.Client.Network.Friend.FriendInfo friendInfo = new LoveDance.Client.Network.Friend.FriendInfo ();
				friendInfo.SetFriendMsgInfo (friend);
				
				// Both branches add the role to the black list; when the role was also a friend,
				// it is added to the black list first and then dropped from the friend list, so it
				// ends up in only the black list.
				if(FriendData.IsInFriendList (friend.m_nRoleID))
				{
						FriendData.AddBlackList (friendInfo); 
						FriendData.RemoveFromFriendList(friend.m_nRoleID);              
				}
				else
				{
						FriendData.AddBlackList (friendInfo); 
				}
				// The hint shows the name from FriendData.GetFriendDisplayName for the new entry
				// rather than the raw name from the message.
				string tips = SystemTips.GetTipsContent ("Fri_AddBlakListSuc",string.Empty ,FriendData.GetFriendDisplayName (friendInfo));
				AddChatHint (ChatChannel.System, tips);
		}
		
		void OnBlackListAddFail (GameMsgBase pMsg)
		{
				GameMsg_S2C_AddBlackListFail msg = (GameMsg_S2C_AddBlackListFail)pMsg;
				LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox (LoveDance.Client.Data.Tips.SystemTips.GetTipsContent (msg.m_strError), null);
		}
		
		void OnBlackFriendRemoveSuc (GameMsgBase pMsg)
		{
				GameMsg_S2C_RemoveBlackListSuc msg = (GameMsg_S2C_RemoveBlackListSuc)pMsg;
				// RemoveFromBlackList hands back the removed entry, or null when the role was not
				// on the list, and its name is needed for the hint, so a null return produces no
				// hint.
				LoveDance.Client.Network.Friend.FriendInfo friendInfo = FriendData.RemoveFromBlackList (msg.m_nRoleId);
				if (friendInfo != null) {
						string tips = SystemTips.GetTipsContent ("Fri_RemoveBlackSuc", string.Empty, friendInfo.m_strRoleName);
						AddChatHint (ChatChannel.System, tips);
				}
		}
		
		void OnBlackFriendRemoveFail (GameMsgBase pMsg)
		{
				GameMsg_S2C_RemoveBlackListFail msg = (GameMsg_S2C_RemoveBlackListFail)pMsg;
				TipsBoxMgr.ShowOKTipsBox (SystemTips.GetTipsContent (msg.m_strError), null);
		}
		
		void OnUpdateFriendInfo (GameMsgBase pMsg)
		{
				GameMsg_S2C_UpdateFriendInfo msg = (GameMsg_S2C_UpdateFriendInfo)pMsg;
				LoveDance.Client.Network.Friend.FriendMsgOnlineInfo friend = msg.m_FriendInfo;
				// The online-info form of the record is converted to a FriendInfo before
				// UpdateFriendList takes it.
				LoveDance.Client.Network.Friend.FriendInfo friendInfo = new LoveDance.Client.Network.Friend.FriendInfo ();
				friendInfo.SetFriendMsgInfo (friend);
				FriendData.UpdateFriendList(friendInfo);
		}
		
		void OnFriendRemoveSuc (GameMsgBase pMsg)
		{
				GameMsg_S2C_RemoveFriendSuc msg = (GameMsg_S2C_RemoveFriendSuc)pMsg;
				// As with the black list, the removed entry is returned so its name can go in the
				// hint; a null return means no matching friend and no hint.
				LoveDance.Client.Network.Friend.FriendInfo friendInfo = FriendData.RemoveFromFriendList (msg.m_nRoleId);
				if (friendInfo!=null)
				{
						string tips = SystemTips.GetTipsContent ("Fri_RemoveBlackSuc", string.Empty, friendInfo.m_strRoleName);
						AddChatHint (ChatChannel.System, tips);
				}
		}
		
		void OnFriendRemoveFail (GameMsgBase pMsg)
		{
				GameMsg_S2C_RemoveFriendFail msg = (GameMsg_S2C_RemoveFriendFail)pMsg;
				TipsBoxMgr.ShowOKTipsBox (SystemTips.GetTipsContent (msg.m_strError), null);
		}
		
		void OnFriendApplicationResult (GameMsgBase pMsg)
		{
		GameMsg_S2C_FriendApplication msg = (GameMsg_S2C_FriendApplication)pMsg;
		
				// Copies the applicant's id, name, call flags, VIP state and the insert flag into
				// accept data, which the UI_Friend_Accept message box receives; the box title is
				// the display name looked up for the applicant.
				FriendUIAcceptData data = new FriendUIAcceptData ();
				data.m_nRoleId = msg.m_FriendInfo.m_nRoleID;
				data.m_strRoleName = msg.m_FriendInfo.m_strName;
				data.m_CallBy = msg.m_FriendInfo.m_bCallBy;
				data.m_CallTo = msg.m_FriendInfo.m_bCallTo;
				data.m_bIsVIP = msg.m_FriendInfo.m_bIsVIP;
				data.m_nVIPLevel = msg.m_FriendInfo.m_nVIPLevel;
				data.m_bInsertMsgBox = msg.m_bInsertMsgBox;
				MsgBoxData.AddMsg( MsgBoxInfoType.Message, LoveDance.Client.Common.UIFlag.UI_Friend_Accept, data, FriendData.GetFriendDisplayName (msg.m_FriendInfo.m_nRoleID, msg.m_FriendInfo.m_strName));
		}
		
		void OnFriendRefuseSucc (GameMsgBase pMsgBase)
		{

		} 
		
		void OnFriendRefuseFail (GameMsgBase pMsg)
		{
				GameMsg_S2C_RefuseApplicaionFail msg = (GameMsg_S2C_RefuseApplicaionFail)pMsg;
				TipsBoxMgr.ShowOKTipsBox (SystemTips.GetTipsContent (msg.m_strError), null);
		}
		
		void GetFriendOnLineInfoResult (GameMsgBase msg)
		{
				GameMsg_S2C_GetFrindInfoListResult m = (GameMsg_S2C_GetFrindInfoListResult)msg;
				List<LoveDance.Client.Network.Friend.FriendMsgOnlineInfo> friendsInfo = m.m_FriendList;
		
				// Every entry of the reply list is wrapped in a FriendInfo and passed to
				// AddFriendList in the order the server sent it.
				int count = friendsInfo.Count;
				for (int i = 0; i < count; i++) {
						var item = friendsInfo [i];
						LoveDance.Client.Network.Friend.FriendInfo friendInfo = new LoveDance.Client.Network.Friend.FriendInfo ();
						friendInfo.SetFriendMsgInfo (item);
						FriendData.AddFriendList (friendInfo);
				}
		}
		
		void OnSendFriendApplySuc (GameMsgBase msg)
		{
				GameMsg_S2C_SendFriendApplySuc m = (GameMsg_S2C_SendFriendApplySuc)msg;
				string tips = SystemTips.GetTipsContent ("Fri_ApplySuc", string.Empty, m.m_strName);
				AddChatHint (ChatChannel.System, tips);
		}
		
		void OnSendFriendApplyFail (GameMsgBase msg)
		{
				GameMsg_S2C_SendFriendApplyFail m = (GameMsg_S2C_SendFriendApplyFail)msg;
				TipsBoxMgr.ShowOKTipsBox (SystemTips.GetTipsContent (m.m_strError), null);
		}
		
		//黑名单添加好友失败
		void OnBlackFriendAddFail (GameMsgBase pMsg)
		{
				GameMsg_S2C_AddBlackFriendFail msg = (GameMsg_S2C_AddBlackFriendFail)pMsg;
				LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox (LoveDance.Client.Data.Tips.SystemTips.GetTipsContent (msg.m_strError), null);
		}

		void OnOtherFriendRemove (GameMsgBase pMsg)
		{
		GameMsg_S2C_HasBeenRemovedFriend msg = (GameMsg_S2C_HasBeenRemovedFriend)pMsg;

		// The friend list is checked before the black list, so a role found in the friend list is
		// simply removed there and the black list entry, if any, is left alone.
		if (FriendData.IsInFriendList (msg.m_nRoleId)) {
			FriendData.RemoveFromFriendList (msg.m_nRoleId);
		} else if (FriendData.IsInBlackList(msg.m_nRoleId)){
			// GetBlackFriend is only reached after IsInBlackList succeeded, and the entry stays on
			// the black list with its relation type reset to 0.
			LoveDance.Client.Network.Friend.FriendInfo friendInfo = FriendData.GetBlackFriend(msg.m_nRoleId);
			friendInfo.m_bRelationType = 0;
		}
		}

		void OnOtherBlackRemove(GameMsgBase pMsg)
		{
		GameMsg_S2C_HasBeenRemovedBlackList msg = (GameMsg_S2C_HasBeenRemovedBlackList)pMsg;
		
		// Uses the same friend-list-then-black-list order as OnOtherFriendRemove: a friend entry
		// is removed, otherwise a black list entry keeps its place with relation type 0.
		if (FriendData.IsInFriendList (msg.m_nRoleId)) {
			FriendData.RemoveFromFriendList (msg.m_nRoleId);
		} else if (FriendData.IsInBlackList(msg.m_nRoleId)){
			LoveDance.Client.Network.Friend.FriendInfo friendInfo = FriendData.GetBlackFriend(msg.m_nRoleId);
			friendInfo.m_bRelationType = 0;
		}
		}
		
		//更新临时玩家数据
		void OnTempPlayerSuc (GameMsgBase pMsg)
		{
				GameMsg_S2C_GetTempListPlayerOnlineInfoSuc msg = (GameMsg_S2C_GetTempListPlayerOnlineInfoSuc)pMsg;
				// The loop runs to msg.m_Count rather than the list's own length, so the list must
				// hold at least m_Count entries.
				for (int i = 0; i < msg.m_Count; ++i)
				{
						LoveDance.Client.Network.Friend.FriendMsgOnlineInfo data = msg.list[i];
						LoveDance.Client.Network.Friend.FriendInfo friendInfo = new LoveDance.Client.Network.Friend.FriendInfo();
						friendInfo.SetFriendMsgInfo(data);
						// Whether the entry is the local player is worked out here and passed on,
						// so the temp-list update can treat the player's own record differently.
						bool isMainPlayer = CommonLogicData.IsMainPlayer(friendInfo.m_nRoleID) ;
						// The list type is read from the message and applies to every entry;
						// values other than ChatMate and PlayMate match no case and those entries
						// are dropped.
						FriendTempType type = (FriendTempType)msg.m_nListType;
						switch (type)
						{
							case FriendTempType.ChatMate:
								FriendData.UpdatChatMate(friendInfo, isMainPlayer);
								break;
							case FriendTempType.PlayMate:
								FriendData.UpdatePlayMate(friendInfo, isMainPlayer);
								break;
						}
				}
		}
		void OnTempPlayerFail(GameMsgBase pMsg)
		{
				
		}
		void OnGetBlackListOnLineSuc(GameMsgBase pMsg)
		{
				GameMsg_S2C_GetBlackListOnlineInfoSuc msg = (GameMsg_S2C_GetBlackListOnlineInfoSuc)pMsg;
				// Uses msg.m_Count as the bound, like OnTempPlayerSuc, and refreshes each black
				// list entry with its online info.
				for (int i = 0; i < msg.m_Count; ++i)
				{
						LoveDance.Client.Network.Friend.FriendMsgOnlineInfo data = msg.list[i];
						LoveDance.Client.Network.Friend.FriendInfo friendInfo = new LoveDance.Client.Network.Friend.FriendInfo();
						friendInfo.SetFriendMsgInfo(data);
						FriendData.UpdateBlackList(friendInfo);
				}
		}
		void OnGetBlackListOnLineFail(GameMsgBase pMsg)
		{
				
		}
		#endregion
		//Chat
		#region ChatLogic
		
		void OnRecvChat (GameMsgBase pMsgBase)
		{
				GameMsg_S2C_Chat msg = (GameMsg_S2C_Chat)pMsgBase;

				// Incoming private messages get extra type All before storage, which marks them as
				// received from someone else and makes the check further down true for them.
				if (msg.m_nChannel == (byte)LoveDance.Client.Common.ChatChannel.Private){
						msg.m_nExtraType = (byte)LoveDance.Client.Common.ChatChannel.All;
				}

				ChatData.AddChat (msg);
				// The chat windows are refreshed only while the chat UI singleton exists; the
				// message is stored in ChatData either way and shows up once the UI opens.
				if (ChatUI_HSCtrl.m_Singletion != null) {
						ChatUI_HSCtrl.m_Singletion.smallChatRecord.RefreshSmallWindowList ();
						ChatUI_HSCtrl.m_Singletion.hornChatRecord.RefreshHornWindowList ();
				}
				
				if (msg.m_nChannel == (byte)LoveDance.Client.Common.ChatChannel.Private 
						&& msg.m_nExtraType == (byte)LoveDance.Client.Common.ChatChannel.All) {
			
						uint Id = msg.m_nSenderRoleID;
						// The sender's display name comes from FriendData with the message's
						// sender name as fallback; a zero sender id or an empty name means no
						// notice is queued.
						String strName = FriendData.GetFriendDisplayName (Id, msg.m_strSenderName);
						if (Id != 0 && !string.IsNullOrEmpty (strName)){
			
								LoveDance.Client.Common.ChatWndParam data = new LoveDance.Client.Common.ChatWndParam ();
								data.m_RoleId = Id;
								data.m_Name = strName;
								data.m_Channel = (LoveDance.Client.Common.ChatChannel)msg.m_nChannel;
				
								// Queues a Function-type message box that opens UI_Chat on the
								// sender's private channel, titled with the sender's name.
								MsgBoxData.AddMsg (MsgBoxInfoType.Function, LoveDance.Client.Common.UIFlag.UI_Chat, data, strName);
						}
				}
		}
		void OnSyncAutoChatInfo(GameMsgBase msg)
		{
				GameMsg_S2C_SyncAutoChatInfo sync = (GameMsg_S2C_SyncAutoChatInfo)msg;
				// Stores the two spacing values from the server in ChatData for the auto speech
				// feature.
				ChatData.SetAutoSpeechInfo(sync.m_nAutoSpeechSendSpace , sync.m_nAutoSpeechDoneSpace);

		}

		void OnAutoSpeechResponse(GameMsgBase msg)
		{

				GameMsg_S2C_AutoSpeechResponse sync = (GameMsg_S2C_AutoSpeechResponse)msg;
				// A successful send counts one completed speech; on failure the current horn item
				// is checked and the auto info is sent again with the item id found.
				if (sync.m_bSendSuc)
				{
						ChatData.CompleteOneSpeech();
				}else{
						uint itemID = ChatUI_Util.ItemExistChecking(ChatUI_BrushCtrl.BigHornItem);
						ChatData.SendAutoInfo(itemID);//没有话卷
				}
		}

		// receive whisper self
		void OnRecvWhisper (GameMsgBase pMsgBase)
		{
				GameMsg_S2C_Chat_Private2Self msg = (GameMsg_S2C_Chat_Private2Self)pMsgBase;
				
				// The server only echoes the whisper's target and text, so a full chat record is
				// built here with the local player as sender and the target as receiver before it
				// goes into ChatData.
				GameMsg_S2C_Chat mAnddata = new GameMsg_S2C_Chat ();
				PlayerBase mainPlayer = CommonLogicData.MainPlayer;
				// If the main player is missing, the sender id and name keep their defaults and
				// only an error is logged; the record is still stored.
				if (mainPlayer != null) {
						mAnddata.m_nSenderRoleID = mainPlayer.RoleAttr.RoleID;
						mAnddata.m_strSenderName = mainPlayer.RoleAttr.RoleName;
				} else {
						Debug.LogError ("MainLogic OnRecvWhisper, NewPlayer is null. please check it!");
				}

				mAnddata.m_nChannel = (byte)LoveDance.Client.Common.ChatChannel.Private;
				mAnddata.m_nRecivRoleID = msg.m_nRoleID;
				mAnddata.m_strRecivRoleName = msg.m_strName;
				mAnddata.m_strText = msg.m_strTxt;
				mAnddata.m_nClickSex = msg.m_nClickSex;
				// Extra type Private marks this as the player's own outgoing whisper, unlike the
				// All value set for received ones in OnRecvChat.
				mAnddata.m_nExtraType = (byte)LoveDance.Client.Common.ChatChannel.Private;
				mAnddata.m_bIsVoice = msg.m_bIsVoice;
				mAnddata.m_bIsVIP = msg.m_bIsVip;
				mAnddata.m_nVIPLevel = msg.m_nVipLev;
				ChatData.AddChat (mAnddata);

				if (mAnddata.m_nChannel == (byte)LoveDance.Client.Common.ChatChannel.Private
						&& mAnddata.m_nExtraType == (byte)LoveDance.Client.Common.ChatChannel.All) {

						uint Id = mAnddata.m_nSenderRoleID;
						String strName = FriendData.GetFriendDisplayName (Id, mAnddata.m_strSenderName);
						if (Id != 0 && !string.IsNullOrEmpty (strName)) {
				
								LoveDance.Client.Common.ChatWndParam data = new LoveDance.Client.Common.ChatWndParam ();
								data.m_RoleId = Id;
								data.m_Name = strName;
								data.m_Channel = (LoveDance.Client.Common.ChatChannel)mAnddata.m_nChannel;
					
								MsgBoxData.AddMsg (MsgBoxInfoType.Function, LoveDance.Client.Common.UIFlag.UI_Chat, data, strName);
						}
				}
		}
		#endregion

		#region Mail
		void OnGetSignInVipReissue(GameMsgBase msg)
		{
			// No message data is read; the reply only queues a Function message box that opens
			// UI_Mail with the VIP reissue text.
			MsgBoxData.AddMsg(MsgBoxInfoType.Function, LoveDance.Client.Common.UIFlag.UI_Mail, null, MsgBoxConst.Function_MailVipReissue);
		}
		#endregion
		
		#region Charge
		void OnGetReChargeInfo (GameMsgBase msg)
		{
				LoveDance.Client.Network.Charge.GameMsg_S2C_GetLongActingRechargeInfo m = (LoveDance.Client.Network.Charge.GameMsg_S2C_GetLongActingRechargeInfo)msg;
				ReChargeCumulationData.SetReChargeInfo (m);
		}
		
		void OnGetReChargeUser (GameMsgBase msg)
		{
				LoveDance.Client.Network.Charge.GameMsg_S2C_GetLongActingRechargeBroadcast m = (LoveDance.Client.Network.Charge.GameMsg_S2C_GetLongActingRechargeBroadcast)msg;
				ReChargeCumulationData.SetReChargeUsers (m);
		}
		
		void OnGetReChargeAwardSuc (GameMsgBase msg)
		{
				// The success reply carries nothing used here; the cumulative recharge level is
				// advanced by one locally.
				ReChargeCumulationData.AddLevel ();
		}
		#endregion
		
		#region Mall
		void OnGetGoodsResult (GameMsgBase msg)
		{
			// Uses an "as" cast, so a message of another type yields null and is ignored rather
			// than throwing.
			LoveDance.Client.Network.Mall.GameMsg_S2C_MallGoodsInfo m = msg as LoveDance.Client.Network.Mall.GameMsg_S2C_MallGoodsInfo;

			// Good types at or above MALL_MAX are rejected, and among the valid ones only
			// MALL_DEFAULT goods are loaded into MallGoodsData.
			if (m != null && m.nGoodType < (int)LoveDance.Client.Network.Mall.MallGoodType.MALL_MAX)
			{
				if (m.nGoodType == (int)LoveDance.Client.Network.Mall.MallGoodType.MALL_DEFAULT)
				{
					MallGoodsData.Load(m.aGoodMap);
				}
			}
		}

		void OnGetAllGoodsResult(GameMsgBase msg)
		{
			LoveDance.Client.Network.Mall.GameMsg_S2C_AllMallGoodsInfo m = msg as LoveDance.Client.Network.Mall.GameMsg_S2C_AllMallGoodsInfo;

			if (m != null)
			{
				if (m != null)
				{
					MallGoodsData.LoadPart(m);
				}

				// Goods can arrive in several partial messages, so the received flag follows
				// MallGoodsData.IsGoodsLoaded after each part instead of being set on the first
				// one.
				hasRecMallData = MallGoodsData.IsGoodsLoaded;
			}
		}
		#endregion
		
		#region Quest
		void OnMsgGetQuestList (GameMsgBase msg)
		{
				LoveDance.Client.Network.Quest.GameMsg_S2C_GetQuestList questmsg = (LoveDance.Client.Network.Quest.GameMsg_S2C_GetQuestList)msg;
				// The role level defaults to 0 when no main player or attributes exist yet, and
				// QuestData gets that level together with the quest list.
				ushort roleLevel = 0;
				PlayerBase player = CommonLogicData.MainPlayer;
				if ( player != null && player.RoleAttr != null) {
						roleLevel = player.RoleAttr.Level;
				}
				QuestData.AddQuest (questmsg, roleLevel);
		}
		
		void OnMsgGetQuestState (GameMsgBase msg)
		{
				LoveDance.Client.Network.Quest.GameMsg_S2C_GetQuestStateRes realmsg = (LoveDance.Client.Network.Quest.GameMsg_S2C_GetQuestStateRes)msg;
				foreach (var qs in realmsg.m_QuestState) {
						// Keys are narrowed to ushort and values to byte, so only the low bits of
						// wider numbers are kept.
						QuestData.SetQuestState ((ushort)qs.Key, (byte)qs.Value);                   
				}
		}
		
		void OnAcceptQuestResult (GameMsgBase msg)
		{
				LoveDance.Client.Network.Quest.GameMsg_S2C_AcceptQuestResult questmsg = (LoveDance.Client.Network.Quest.GameMsg_S2C_AcceptQuestResult)msg;
				// Takes the role level the same way as OnMsgGetQuestList, with 0 as the fallback,
				// so an accepted quest is added with the same rules.
				ushort roleLevel = 0;
				PlayerBase player = CommonLogicData.MainPlayer;
				if ( player != null && player.RoleAttr != null) {
						roleLevel = player.RoleAttr.Level;
				}
				QuestData.AddQuest (questmsg, roleLevel);
		}
		
		void OnGetQuestRewardResult (GameMsgBase pmsgbase)
		{
				LoveDance.Client.Network.Quest.GameMsg_S2C_GetQuestRewardResult msg = (LoveDance.Client.Network.Quest.GameMsg_S2C_GetQuestRewardResult)pmsgbase;
				// Only a GetQuestRewardOk result changes local data; the quest is then given state
				// value 5, and any other result leaves the state as it was.
				if (msg.m_nResult == (int)LoveDance.Client.Common.QuestResultType.GetQuestRewardOk) {
						QuestData.SetQuestState ((ushort)msg.m_nQuestID, 5);
				}               
		}
		
		
		void OnFinishFirstRecharge (GameMsgBase msg)
		{
				LoveDance.Client.Network.Charge.GameMsg_S2C_FinishedFirstPayment m = (LoveDance.Client.Network.Charge.GameMsg_S2C_FinishedFirstPayment)msg;
				if(null != m)
				{
						// The first-recharge reward window data holds gold coins, the item reward
						// list and bound currency in that order, then goes into a UI_Reward
						// message box.
						RewardWndParam data = new RewardWndParam ();
						data.m_type = RewardWndType.FirstRecharge;
						data.AddMoney (Money_Type.GoldCoin, (uint)m.m_Money);
						data.m_rewards = m.m_listRewards;
						data.AddMoney (Money_Type.MBbind, (uint)m.m_Mcoin);

					MsgBoxData.AddMsg (MsgBoxInfoType.Message, LoveDance.Client.Common.UIFlag.UI_Reward, data, data.m_str);

						PlayerBase player = CommonLogicData.MainPlayer;
						if (null != player)
						{
								// The first-recharge flag is set on the player attributes so other
								// code can see the payment is done; without a main player it only
								// logs an error.
								player.RoleAttr.HasFirstReCharge = true;
						}
						else
						{
								Debug.LogError ("MainLogic OnFinishFirstRecharge, NewPlayer can not be null.");
						}
				}
		}
		void OnEnterMallRemaind (GameMsgBase msg)
		{
				LoveDance.Client.Network.Mall.GameMsg_S2C_EnterMallRes m = (LoveDance.Client.Network.Mall.GameMsg_S2C_EnterMallRes)msg;
				
				// The mall help title and text from the server are stored in static fields of
				// MallGoodsData for later display.
				MallGoodsData.m_strMallHelpContent = m.m_strMallTip;
				MallGoodsData.m_strMallHelpTitle = m.m_strMallTipTitle;
		}
		
		void CompleteTeachGuideSuc (GameMsgBase msg)
		{
				PlayerBase player = CommonLogicData.MainPlayer;
		
				if (null != player) {
						player.RoleAttr.CompleteTeachGuide = true;
				} else {
						Debug.LogError ("MainLogic CompleteTeachGuideSuc, NewPlayer can not be null.");
				}
		}
		
		#endregion
		
		//invite
		#region Invite
		
		void OnInviteeNotice (GameMsgBase msg)
		{
				LoveDance.Client.Network.Lantern.GameMsg_S2C_InviteeNotice m = (LoveDance.Client.Network.Lantern.GameMsg_S2C_InviteeNotice)msg;
				// Invitations from black-listed roles never reach the UI; a refusal for the same
				// room is sent back at once with the client's phone OS value.
				bool isInBlackList = FriendData.IsInBlackList (m.m_nInviterId);
				if (!isInBlackList) {
						// For other inviters, the room, song mode, inviter name and id and VIP
						// state are copied into InviteeData, which the UI_Invitee message box
						// receives.
						InviteeData data = new InviteeData ();
						data.RoomID = m.m_nRoomID;
						data.SongMode = (LoveDance.Client.Common.SongMode)m.m_nSongMode;
						data.InviterName = m.m_strInviterName;
						data.RoleId = m.m_nInviterId;
						data.m_bIsVIP = m.m_bIsVIP;
						data.m_nVIPLevel = m.m_nVIPLevel;
						
                		MsgBoxData.AddMsg(MsgBoxInfoType.Message, LoveDance.Client.Common.UIFlag.UI_Invitee, data, m.m_strInviterName);
				} else {
						LoveDance.Client.Network.Lantern.GameMsg_C2S_InviteeResponse m1 = new LoveDance.Client.Network.Lantern.GameMsg_C2S_InviteeResponse ();
						m1.m_bAccept = false;
						m1.m_nPhoneOS = (byte)LoveDance.Client.Common.CommonValue.PhoneOS;
						m1.m_nRoomID = m.m_nRoomID;
						// send response msg
						LoveDance.Client.Network.NetworkMgr.SendMsg (m1);
				}
		}
		
		void OnInviteeFail (GameMsgBase msg)
		{
				LoveDance.Client.Network.Lantern.GameMsg_S2C_InviteeFail m = (LoveDance.Client.Network.Lantern.GameMsg_S2C_InviteeFail)msg;
				LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox (LoveDance.Client.Data.Tips.SystemTips.GetTipsContent (m.m_strError), null);
		}


		#endregion


		#region OnlineReward
		void OnGetHourlyBasisReward (LoveDance.Client.Network.GameMsgBase msg)
		{
				LoveDance.Client.Network.Activity.GameMsg_S2C_InTimeOnlineReward m = (LoveDance.Client.Network.Activity.GameMsg_S2C_InTimeOnlineReward)msg;
				
				RewardWndParam data = new RewardWndParam ();
				data.m_type = RewardWndType.HourlyBasis;
				// Hour and minute are padded to two digits, so hour 9 and minute 5 give the label
				// "09:05", which also serves as the message box text.
				data.m_str = m.m_nRewardHour.ToString("D2") + ":" + m.m_nRewardMinute.ToString("D2");
				data.AddMoney (LoveDance.Client.Common.Money_Type.GoldCoin, (uint)m.m_nRewardMoney);
				data.m_rewards = m.m_RewardItemList;
				
				MsgBoxData.AddMsg (MsgBoxInfoType.Message, LoveDance.Client.Common.UIFlag.UI_Reward, data, data.m_str);
		}
		#endregion
		
        #region LevelUpReward
        void OnGetLevelUpReward(LoveDance.Client.Network.GameMsgBase msg)
        {
            // The level-up window is skipped in three cases: the current scene has a StageScene
            // component, there is no current scene at all, or RoomData says a match is on; each
            // return also skips GlobalFunc.OnLevelUp.
            StageScene stageScene = null;
			if (CSceneBehaviour.Current != null)
			{
				stageScene = CSceneBehaviour.Current.gameObject.GetComponent<StageScene>();
				if (stageScene != null)
				{
					Debug.Log("In Dance Scene ,Dont Show UI_RewardLevelUp - 1");
					return;
				}
			}
			else
			{
				Debug.Log("In Dance Scene ,Dont Show UI_RewardLevelUp - 2");
				return;
			}
			if (RoomData.HasInMatch)
			{
				Debug.Log("In Dance Scene ,Dont Show UI_RewardLevelUp - 3");
				return;
			}
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player == null)
            {
                Debug.LogError("MainLogic OnGetLevelUpReward, NewPlayer can not be null.");
                return;
            }

            LoveDance.Client.Network.Activity.GameMsg_S2C_LevelUpRewardInfo m = (LoveDance.Client.Network.Activity.GameMsg_S2C_LevelUpRewardInfo)msg;
            // The unlock id is written to the player before the emptiness test, so a nonzero
            // unlock id on its own is enough for the reward data to be stored and the window
            // shown.
            player.RoleAttr.FunUnLockID = m.m_nUnLockFunID;
            // With no money, bound coin, items, VIP rewards or unlock id, nothing is stored or
            // shown, but GlobalFunc.OnLevelUp still runs below.
            if(m.m_nCurMoney == 0 && m.m_nCurBindMCoin == 0 && m.m_CurRewardList.Count == 0 && m.m_nCurVIPMoney == 0 && m.m_nCurVIPBindMCoin == 0 && m.m_CurVIPRewardList.Count == 0 && player.RoleAttr.FunUnLockID == 0)
            {
            }
            else
            {
                LevelUpRewardData.m_RewardData = new LevUpRewardParam()
                {
                    m_ThisLev = m.m_nCurLevel,
                    m_ThisLevMoney = m.m_nCurMoney,                         //本级的卡币奖励
                    m_ThisLevBindMCoin = m.m_nCurBindMCoin,                 //本级的绑代币奖励
                    m_ThisLevReward = m.m_CurRewardList,                    //本级的物品奖励
                    m_ThisLevVIPMoney = m.m_nCurVIPMoney,                   //本级VIP卡币奖励
                    m_ThisLevVIPBindMCoin = m.m_nCurVIPBindMCoin,           //本级VIP绑代币奖励
					m_ThisLevVIPReward = m.m_CurVIPRewardList               //本级VIP物品奖励
                };
                // The reward data is stored either way; the window opens only when no level-up
                // effect is playing, and otherwise the stored data is left for later display.
                if (LevelUpRewardData.m_IsLevUpEffectPlaying == false)
                {
                    UIMgr.ShowUISync(LoveDance.Client.Common.UIFlag.UI_RewardLevUp);
                }
            }
			// Runs after the reward handling with the level from the message, whether or not there
			// were rewards.
			GlobalFunc.OnLevelUp(m.m_nCurLevel);
			
        }
        #endregion

		#region TeachGuideSuc

		void CompleteProcGuideSuc (GameMsgBase msg)
		{
		}
		//progress of teach
		void CompleteDanceAni (GameMsgBase msg)
		{
				PlayerBase player = CommonLogicData.MainPlayer;
				if (null != player) {
						// Sets the dance-animation progress flag on the player; with no main
						// player the reply is ignored without logging.
						player.RoleAttr.CompleteDanceAni = true;
				}
		}
		
		#endregion
		
		#region simulate box item

		void OnSimulateBoxItem(GameMsgBase msg)
		{
				LoveDance.Client.Network.Item.GameMsg_S2C_SimulateBoxItem m = (LoveDance.Client.Network.Item.GameMsg_S2C_SimulateBoxItem)msg;

				string itemsStr = string.Empty;
				// Each entry is written as "(id,count,matune)*n" plus two spaces, where n is the
				// entry at the same index in m_ItemCount, so that list must be at least as long as
				// m_ItemList.
				var itemcount = m.m_ItemList.Count;
				for (int i = 0; i < itemcount; ++i)
				{
						var item = m.m_ItemList[i];
						// For example item id 101, count 2, matune 0 and a count entry of 3 give
						// "(101,2,0)*3  ".
						string str = "(" + item.m_nItemID.ToString() + "," + item.m_nCount.ToString() + "," + item.m_nMatune.ToString() + ")" + "*" + m.m_ItemCount[i].ToString() + "  ";
						itemsStr += str;
				}


				// The joined text goes straight into an OK tips box, with no lookup in SystemTips.
				LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(itemsStr,null);

		}
		#endregion
		
}
