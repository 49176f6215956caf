/*
 * Connects each incoming network message id to the code that handles it. _RegNetMsg first builds
 * nineteen feature logic objects, each created through CreateLogic with NetObserver, and has each
 * one register its own messages. It then makes a long run of NetObserver.AddNetMsgProcessor calls,
 * each pairing one GameMsgType value, cast to int, with a handler method. NetObserver is the one
 * piece of state every call shares, so all of these registrations land on the same observer. The
 * calls run strictly in source order, so an exception thrown by any of them leaves every later id
 * without a handler.
 */
using LoveDance.Client;
using LoveDance.Client.Network;
using UnityEngine;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// Takes no arguments and returns nothing. Every registration goes through NetObserver, so that
    /// member has to be in place before this runs. Nothing here records that registration has
    /// already happened, so each call of this method repeats every CreateLogic and
    /// AddNetMsgProcessor call below.
    /// </summary>
    private void _RegNetMsg()
    {
        // Each module is built on the same NetObserver as the handlers below, so module ids and
        // this class's ids share one table keyed by int. All modules register before any id in
        // this class. An id should be registered either by a module or here, not by both, because
        // both handlers would then run, the module's first.
        LoveDance.Client.Logic.Mail.MailLogic.CreateLogic(NetObserver).RegistNetMessage();
        // Each module receives NetObserver in the same way as the mail module above. The object
        // that CreateLogic returns is used only for the chained RegistNetMessage call, and this
        // method keeps no reference to it.
        LoveDance.Client.Logic.Activeness.ActivenessLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.Announcement.AnnouncementLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.LuckDraw.LuckDrawLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.MonthCard.MonthCardLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.Puzzle.PuzzleLogic.CreateLogic(NetObserver).RegistNetMessage();
        // FriendRecommendLogic registers through the same observer before the friend and blacklist
        // ids that this class adds further down.
        LoveDance.Client.Logic.Friend.FriendRecommendLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.ClothGroup.ClothGroupLogic.CreateLogic(NetObserver).RegistNetMessage();
        // MallSpecialLogic registers here, ahead of this class's own mall goods, mall enter and
        // mall share ids.
        LoveDance.Client.Logic.Mall.MallSpecialLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.Experience.ExperienceLogic.CreateLogic(NetObserver).RegistNetMessage();
        // FresherQuestLogic registers before the quest ids this class adds itself, including the
        // quest list, quest state and unrewarded quest ids.
        LoveDance.Client.Logic.Quest.FresherQuestLogic.CreateLogic(NetObserver).RegistNetMessage();
        // SigninLogic registers before this class's own sign-in ids: the VIP reissue id and the
        // fresher all-sign reward id.
        LoveDance.Client.Logic.Signin.SigninLogic.CreateLogic(NetObserver).RegistNetMessage();
        // LanternLogic registers here, and this class later adds its own run of lantern-named ids
        // to the same observer, so both sets share one table.
        LoveDance.Client.Logic.Lantern.LanternLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.Handbook.HandbookLogic.CreateLogic(NetObserver).RegistNetMessage();
        // DanceGroupChallengeLogic registers before both of this class's dance group blocks.
        LoveDance.Client.Logic.DanceGroupChallenge.DanceGroupChallengeLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.Activity.ActivityLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.RedEnvelope.RedEnvelopeLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.MagicArray.MagicArrayLogic.CreateLogic(NetObserver).RegistNetMessage();
        // The last module. Every AddNetMsgProcessor call below runs only after all nineteen
        // RegistNetMessage calls have returned without throwing.
        LoveDance.Client.Logic.Itembag.ItemBagLogic.CreateLogic(NetObserver).RegistNetMessage();

        //断线、连接成功
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_Disconnect), OnDisconnect);
        // Connect and disconnect are the system messages NetworkMgr raises itself, not game
        // messages, but their ids are GameMsgType members like every other id registered here.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_SYSTEM_connect), OnConnected);

        // Role creation uses two ids. The finished creation goes to OnCreateRole, and the server's
        // demand for a role goes to OnRequireRole.
        NetObserver.AddNetMsgProcessor((int) GameMsgType.MSG_S2C_CreateRoleSuc, OnCreateRole);
        // The key is only the int value after the cast; every GameMsgType member has its own
        // number, so no two ids land on the same key.
        NetObserver.AddNetMsgProcessor((int) GameMsgType.MSG_S2C_RequireCreateRole, OnRequireRole);

        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_MallMallBeAskedFor, OnBeAskedFor);
        // MSG_HeartBeatRequest has no S2C part in its name, yet it is registered like the incoming
        // ids around it. It is a different id, with a different handler, from the heart beat
        // matching ids near the end.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_HeartBeatRequest, OnHeartBeatRequest);

        // Each of these four refresh ids has its own handler, so a change to one of these handlers
        // leaves the other three untouched. Level and experience refreshes are registered
        // separately at the very end.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RefreshPt), OnRefreshPt);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RefreshPtBind), OnRefreshPtBind);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RefreshMoney), OnRefreshMoney);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RefreshChange), OnRefreshChange);

        // Room life cycle ids. Create, match, quit, prepare, start and end each map to their own
        // handler. Player movement and room state changes arrive on the separate ids that follow.
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_CreateRoomSuc), OnCreateRoom);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_PrepareMatch), OnAutoMatch);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_QuitRoomSuc), OnQuitRoom);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_PrepareRoom ), OnPrepareRoom);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_StartRoomSuc), OnStartRoom);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_EndRoomSuc), OnEndRoom);
        // Arrival and departure come on separate ids. QuitMany has its own id and handler, apart
        // from the single QuitPlayer path.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_EnterPlayer), OnEnterPlayer);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_QuitPlayer), OnQuitPlayer);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_QuitMany), OnQuitMany);
        // Room info and music info changes use separate ids and handlers, so a room info update
        // does not run the music handler.
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_ChangeRoomInfoSuc), OnChangeRoomInfo);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_ChangeMusicInfoSuc), OnChangeMusicInfo);
        // Role type, role state and position state changes are three distinct ids, each routed to
        // its own handler.
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc), OnChangeRoleType);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc), OnChangeRoleState);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_ChangeRoomPosStateSuc), OnChangeRoomPosState);
        // The id for a host promotion is handled by OnSetHostSuc, whose name does not match the
        // id. When tracing this message, search by the id rather than by the handler name.
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_PromoteRoomHostSuc), OnSetHostSuc);

        // The switch line result has a single handler and no failure id is registered beside it.
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_SwitchLineRes), OnGetSwitchLineRes);

        // Team mode switch, team join, and two team info updates each have their own handler. One
        // update is per role and the other covers the whole room.
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc), OnSwitchRoomTeamModeSuc);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_JoinRoomTeamSuc), OnJoinRoomTeamSuc);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo), OnUpdateRoleRoomTeamInfo);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo), OnUpdateWholeRoomTeamInfo);

        // Friend and blacklist ids. Most operations arrive as a success id and a failure id routed
        // to separate handlers; for example, accepting an application goes to OnAcceptFriendSuc or
        // OnAcceptFriendFail.
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_ACCEPTAPPLICATIONSUC), OnAcceptFriendSuc);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_AcceptApplicationFail), OnAcceptFriendFail);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_NotifyHasBeenAccepted), OnNotityHasBeenAcceptedMsg);
        // Two blacklist add failures exist. AddBlackListFail goes to OnBlackListAddFail here,
        // while AddBlackFriendFail goes to the different OnBlackFriendAddFail further down.
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_ADDBLACKLISTSUCC), OnBlackListAddSucc);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_AddBlackListFail), OnBlackListAddFail);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_RemoveBlackListSuc), OnBlackFriendRemoveSuc);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_RemoveBlackListFail), OnBlackFriendRemoveFail);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_UpdateFriendListNotifyOnline), OnUpdateFriendInfo);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_DeleteFriend_Suc), OnFriendRemoveSuc);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_RemoveFriendFail), OnFriendRemoveFail);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_FriendApplication), OnFriendApplicationResult);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_FriendRefuseSucc), OnFriendRefuseSucc);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_RefuseApplicaionFail), OnFriendRefuseFail);
        // This handler lacks the On prefix, so handler names in this method do not follow one
        // pattern, and a search for On-prefixed names misses it.
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_GetFrindInfoListResult), GetFriendOnLineInfoResult);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_SENDFRIENDAPPLYSUC), OnSendFriendApplySuc);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_SendFriendApplyFail), OnSendFriendApplyFail);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_AddBlackFriendFail), OnBlackFriendAddFail);

        // These notices describe actions that other players took: being deleted as a friend, and
        // being removed from a blacklist. They use ids separate from this player's own remove
        // results above.
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_DelFriendNotifyOnline), OnOtherFriendRemove);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_HasBeenRemovedBlackList), OnOtherBlackRemove);
        // Temp list lookups and blacklist online lookups each come as a success and a failure id,
        // with all four handlers distinct.
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc), OnTempPlayerSuc);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_GetTempListPlayerInfoFail), OnTempPlayerFail);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc), OnGetBlackListOnLineSuc);
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_GetBlackListOnlineInfoFail), OnGetBlackListOnLineFail);
        //world
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_Chat), OnRecvChat);
        // Public chat and whispers are separate ids with separate handlers. The two auto-chat ids
        // that follow are likewise handled apart.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_Whisper), OnRecvWhisper);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_AutoSpeechResponse), OnAutoSpeechResponse);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_SyncAutoChatInfo), OnSyncAutoChatInfo);

        //签到 vip补签
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetSignInVipReissue), OnGetSignInVipReissue);
        //充值
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetLongActingRechargeInfo), OnGetReChargeInfo);
        // The recharge info reply and the recharge broadcast go to different handlers,
        // OnGetReChargeInfo and OnGetReChargeUser. The award success id has a third handler.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetLongActingRechargeBroadcast), OnGetReChargeUser);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetReChargeAwardSuc), OnGetReChargeAwardSuc);
        //商店
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT), OnGetGoodsResult);
        // The single goods result and the all-goods list use separate ids. The mall enter reply
        // and the mall share id are registered further down, away from this block.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_MALL_ALL_GOODS), OnGetAllGoodsResult);
		
        //任务
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetQuestList), OnMsgGetQuestList);
        // The quest list and the quest state query reply are separate ids. Quest state pushes come
        // on QuestStateChange to yet another handler.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetQuestStateRes), OnMsgGetQuestState);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_AcceptQuestResult), OnAcceptQuestResult);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetQuestRewardResult), OnGetQuestRewardResult);
        // Quest static data arrives under two ids, StaticBinData and NewStaticBinData, each with
        // its own handler. Item static data uses the separate SynExtendItemBinData id in the item
        // region.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_SendQuestStaticBinData), OnRcvQuestStaticBinData);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_SendQuestNewStaticBinData), OnRcvQuestNewStaticBinData);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_QuestStateChange), OnQuestStateChanged);
        
        //首充
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetFirstReChargeGift), OnFinishFirstRecharge);

        //商店

        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_MALL_EnterMallRes), OnEnterMallRemaind);

        // Room invitation notice and failure. Studio and amusement invitations use their own ids
        // and handlers, registered in their regions below.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_InviteeNotice, OnInviteeNotice);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_InviteeFail, OnInviteeFail);
        

        //引导事件
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_CompleteTeachGuideSuc, CompleteTeachGuideSuc);
        // OnSimulateBoxItem is registered inside the guide block. Its neighbours do not tie it to
        // the guide; only its position does.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_CompleteProcGuideSuc, CompleteProcGuideSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SimulateBoxItem, OnSimulateBoxItem);

        //跳舞团
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_SendMyDanceGroup), GetMyDanceGroup);//DanceGroupListInfoRes
        // RequestEnterDanceGroupSuccess goes to EnterDanceGroup, while the similarly named
        // RequestEnterDanceGroup goes to UpdateApplyMember. The two ids are easy to swap when
        // editing.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RequestEnterDanceGroupSuccess), EnterDanceGroup);
        // KickOutOfDanceGroupNotify goes to DanceGroupKickOut, while KickOutDanceGroupMember goes
        // to RemoveMyDanceGroupMember. These are two ids with two different handlers.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_KickOutOfDanceGroupNotify), DanceGroupKickOut);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_ExitDanceGroupResult), QuitDanceGroupRes);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_DanceGroupClosedNotify), DanceGroupRemoved);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_UpdateMyDanceGroupInfo), UpdateMyDanceGroupInfo);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_AddDanceGroupMember), AddMyDanceGroupMember);//DanceGroupMemberInfoRes
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_UpdateDanceGroupMember), UpdateMyDanceGroupMember);//DanceGroupMemberInfoRes
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_KickOutDanceGroupMember), RemoveMyDanceGroupMember);//DanceGroupMemberInfoRes
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RequestEnterDanceGroup), UpdateApplyMember);//DanceGroupMemberInfoRes
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_ReplyRequestEnterDanceGroup), RemoveApplyMember);//DanceGroupMemberInfoRes
        // Upgrade, rename, announcement and profile results each have a handler. OnChangeNameRes
        // here is for the dance group, not for the player rename handled by OnChangeName.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RequestUpgradeGroupResult), DanceGroupUpgrade);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RequestChangeDanceGroupNameResult), OnChangeNameRes);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_UpdateDanceGroupAnnouncementSuccess), UpdateDanceGroupAnnounce);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_UpdateDanceGroupProfileSuccess), UpdateDanceGroupProfile);

        // The dance group invitation flow uses three ids: the sender's result, the invitee's
        // notice, and the result of accepting, each with its own handler.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_InviteDanceGroupMemberResult), OnInviteDanceGroupMemberResult);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_BeInvitedAsDanceGroupMember), OnBeInvitedAsDanceGroupMember);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_AcceptDanceGroupMemberInvitationResult), OnAcceptDanceGroupMemberInvitationResult);
        

        //打卡挑战活动
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_InTimeOnlineReward), OnGetHourlyBasisReward);
        // LevelUpRewardInfo goes to OnGetLevelUpReward, not to OnLevelUpReward. The VIP block
        // binds that other handler to the separate LevelUpReward id.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_LevelUpRewardInfo), OnGetLevelUpReward);

        //幸运勋章
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_UpdateBuyItemGotMedalCurrentCount), OnMsg_UpdateBuyItemGotMedal);
        // These lucky medal ids come in success and failure pairs. They are separate from the ids
        // in the medal region near the end, although both sets use OnMsg_ handler names.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc), OnMsg_SpendForMedalRewardSuc);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardFail), OnMsg_SpendForMedalRewardFail);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc), OnMsg_BuyItemGotMedalRewardSuc);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardFail), OnMsg_BuyItemGotMedalRewardFail);

        //亲密度
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetCoupleApply), OnGetCoupleApply);
        // Couple apply and reply ids go to their own handlers. The intimacy, title and name
        // refreshes that follow each update one couple field.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetCoupleReply), OnGetCoupleReply);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_NotifyBeSeparated), NotifyBeSeparated);
        // This id and NotifyBeSeparated share the handler NotifyBeSeparated, so both cases run one
        // code path. Any difference between them has to be read from the message that handler
        // receives.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_NotifyBeDeleted), NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_UpdateCoupleIntimacy), RefreshCoupleIntimacy);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_UpdateCoupleTitle), RefreshCoupleTitle);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_UpdateCoupleName), RefreshCoupleName);

        // Wedding notices, wedding room entry and exit, player entry and exit, kick, password and
        // state changes are all separate ids, each bound to one handler.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_NotifyWeddingPerpare), PerpareWeddingRemind);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_NotifyWeddingStart), StartWedding);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_EnterWeddingRoomSuc), EnterWeddingRoom);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_QuitWeddingRoomSuc), QuitWeddingRoom);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_EnterWeddingPlayer), EnterWeddingPlayer);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_QuitWeddingPlayer), QuitWeddingPlayer);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_KickWeddingPlayerSuc), KickWeddingPlayerSuc);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_ChangeWeddingRoomPwdSuc), ChangeWeddingRoomPwd);
        // The names cross here. SetWeddingPlayerTypeSuc goes to SetWeddingPlayerType, while the id
        // named SetWeddingPlayerType goes to ChangeWeddingPlayerType. Match on the id, not on the
        // handler name.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_SetWeddingPlayerTypeSuc), SetWeddingPlayerType);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_SetWeddingPlayerType), ChangeWeddingPlayerType);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_WeddingRoomStateChanged), WeddingRoomStateChange);
		

        //摆摊
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_PlayerMoveTo), OnPlayerMoveResult);
        // Move destination and move type are two ids with separate handlers, so a change to one
        // handler leaves the other unaffected.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_PlayerMoveType), OnPlayerMoveTypeResult);
        //开启宝箱
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_OpenBoxResult), OnOpenBoxResult);
        // Box and package openings report on different ids and are handled apart.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_OpenPackageResult), OnOpenPackageResult);
        
        //VIP
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_LevelUpReward), OnLevelUpReward);
        // VIP info update, VIP open source and VIP extra reward each have a handler. A further
        // VIP-related id, NotifyRoleVIPInfoChanged, is registered in the part-change region.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_UpdateVIPInfo), OnUpdateVIPInfo);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetOpenVipFrom), OnGetOpenVipFrom);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RequestVipExtraRewardRes), OnGetVipExtraReward);

        //结算
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RoomReward), OnGetRoomEndReward);


        // The friend blessing result is registered on its own, outside any group.
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_BlessFriendSuc), OnGetBlessFriendReward);

        #region 更换部件
        // A #region only folds code in the editor and has no effect at runtime.
        // NotifyRoleVIPInfoChanged sits in this part-change region but is registered exactly like
        // every other id.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ChangeEquipItemFail, OnChangeEquipItemFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_NotifyRoleVIPInfoChanged, OnNotifyRoleVIPInfoChanged);
        #endregion
        #region 高级舞室
        // Studio ids cover this player's own results (enter, quit, state change, renew) and
        // notices about the studio and other players, each with one handler.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_EnterStudioSuc, OnEnterStudioSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_QuitStudioSuc, OnQuitStudioSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_StudioCloseNotification, OnStudioCloseNotification);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_InviteeStudioNotice, OnInviteeStudioNotice);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_StudioChangeStateSuc, OnStudioChangeStateSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_NotifyChangeStudioState, OnNotifyChangeStudioState);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_NotifyStudioPlayerState, OnNotifyStudioPlayerState);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_NotifyStudioSoonClose, OnNotifyStudioSoonClose);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_QuitStudioPlayer, OnQuitStudioPlayer);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ChangeMovementSuc, OnChangeMovementSuc);
        // This studio invitation failure handler is distinct from OnInviteeFail for rooms and from
        // OnResponseInvitFail for the open-air stage.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_InviteeStudioResponseFail, OnInViteeResponseFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_StudioRenewSuc, OnRenewSuc);
        NetObserver.AddNetMsgProcessor((int) GameMsgType.MSG_S2C_EnterStudioPlayer, OnEnterStudioPlayer);
        #endregion


        #region item
        // Item static data has its own id, separate from the two quest static data ids.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_SynExtendItemBinData), OnRevItemStaticData);
        #endregion

        #region 露天舞台
        // The success of creating an amusement room is handled by OnEnterAmusementRoom. Creating
        // the room and entering it share this path, and no separate create handler is registered.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RequestCreateAmusementRoomSuc), OnEnterAmusementRoom);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_QuitAmusementRoomSuc), OnQuitAmusementRoom);

        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_EnterAmusementPlayer), OnPlayerEnterAmusement);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_QuitAmusementPlayer), OnPlayerQuitAmusement);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_ChangeAmusementRoomInfoSuc), OnChangeAmusementInfo);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_ChangeAmusementRoomHostSuc), OnChangeAmusementHost);

        // Amusement invitation notice and response failure form their own pair, apart from the
        // room and studio invitation ids.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_AmusementInviteNotice, OnBeInvitedAmusement);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_AmusementInviteResponseFail, OnResponseInvitFail);

        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DoAmusementActionSuc, OnDoActionSuc);
        // The action success and the event notice use different ids and handlers.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_AmusementEventNotic, OnAmusementEvent);
        #endregion
        

        #region 绑定邀请
        // Invitation code binding, inviter info and inviter reward each come as a success and a
        // failure id, which gives six handlers in all.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_BindInvitationCodeSuc), OnBindInvitationInfoSuc);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_BindInvitationCodeFail), OnBindInvitationInfoFail);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc), OnGetInvitationInfoSuc);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetInvitationInviterInfoFail), OnGetInvitationInfoFail);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetInvitationInviterRewardSuc), OnGetInvitationRewardSuc);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetInvitationInviterRewardFail), OnGetInvitationRewardFail);
        #endregion
        //兆佬上进
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_UpgradeInstanllerSuc, OnUpgradeInstanller);//兆佬上进
        //黑名单列表信息
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_BlackList, OnGetBlackList);
        #region 跳舞团
        // This is a second dance group block, separate from the earlier one. DanceGroupInfo goes
        // to OnGetMyDanceGroupInfo, not to GetMyDanceGroup or UpdateMyDanceGroupInfo.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DanceGroupInfo, OnGetMyDanceGroupInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult, OnSelectDanceGroupTuanhui);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult, OnUnlockDanceGroupTuanhui);
        //乐星活动
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult, OnDanceGroupActivityStarGetInfo);
        // Adding power produces both a result for this player and a notify on a separate id, and
        // each goes to its own handler.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult, OnDanceGroupAcitivityAddPower);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerNotify, DanceGroupActivityAddPowerNotify);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DanceGroupActivityStarOpenPacketResult, DanceGroupActivityStarOpenPacketResult);
        // Fetching records and a pushed new record use different ids, and so do the handlers
        // DanceGroupGetRecordsResult and DanceGroupAddRecordsNotify.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DanceGroupGetRecrodsResult, DanceGroupGetRecordsResult);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DanceGroupAddRecordsNotify, DanceGroupAddRecordsNotify);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DanceGroupChangeDayNotify, DanceGroupChangeDayNotify);

        #endregion
        //新手签到
        NetObserver.AddNetMsgProcessor((int) (GameMsgType.MSG_S2C_GetFresherAllSignReward), OnFresherAllSignReward);
        //任务：接取新功能跳转类任务提示
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_UnRewardQuest), OnUpdateQuestCount);
        
        #region 热舞直播
        //全民偶像赛
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_EnterLiveLobbyRes, OnEnterLiveLobbyRes);
        // Live room ids cover creation, player and audience entry, quit, close, default cloth
        // state and dancer updates, with one handler each.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_CreateLiveRoomSuc, OnCreateLiveRoomSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_LiveRoomEnterPlayer, OnLiveRoomEnterPlayer);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_LiveRoomEnterAudience, OnLiveRoomEnterAudience);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_QuitLiveRoomSuc, OnQuitLiveRoom);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SetDefaultClothStateRes, OnSetDefaultCloth);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_CloseLiveRoomSuc, OnCloseLiveRoomSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_UpdateLiveRoomDancerSuc, OnUpdateLiveRoomDancer);
        //健康系统 防沉迷
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_AntiAddictionTip, OnAntiAddictionTip);
        // Rating, audition score, vote state and dancer vote ids are registered inside the live
        // region, after the anti-addiction tip.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetRatingNotification, OnGetRatingNotification);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetMyAuditionScore, OnGetMyAuditionScore);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_OpenVoteSuc, OnUpdateVoteStateSuc);
        // LiveRoomPrepareAudition goes to OnLiveLobbyAutoMatch, a different handler from
        // OnAutoMatch, which handles the room PrepareMatch id.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_LiveRoomPrepareAudition, OnLiveLobbyAutoMatch);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SyncMyAuditionScore, OnSyncMyAuditionScore);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DancerVoteInfo, OnDancerVoteInfo);
        #endregion

        ///心跳匹配
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_EndToSelectPartner), OnSetHeartBeatTeam);
        // These matching ids are unrelated by registration to MSG_HeartBeatRequest near the top,
        // because each id maps to its own handler.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_UpdateHeartBeatMark), OnSetHeartBeatMark);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_HeartBeatMakeFriend), OnHeartBeatMakeFriend);
        //UCVIP
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc, OnGetUCVIPStateSuc);
        // Reward state, reward detail and reward gain each have a success handler.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetUCVIPRewardDetailSuc, OnGetUCVIPDetailSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GainUCVIPRewardSuc, OnGetUCVIPExpRewardSuc);
        
        // Only the state and detail lookups have failure ids registered here, each with its own
        // failure handler.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetUCVIPRewardStatueFail, OnGetUCVIPStateFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetUCVIPRewardDetailFail, OnGetUCVIPDetailFail);
        
	    //等级补偿
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_buyRecompenstateSuc, OnGetRecompenstateRes);
        // Recompense uses a buy success id, a sync id and a failure id, each routed separately.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SyncRoleRecompenstate, OnSyncRecompenstateData);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetRecompenstateFail, OnGetRecompenstateFail);

        // Room color change is registered alone, between the recompense and encounter blocks.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ChangeRoomColor, OnChangeRoomColorSuc);
        //邂逅活动
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_QueryTimeEggReward, OnQueryTimeEggReward);
        // Time egg, constellation lobby and match, and encounter ids are grouped under one
        // heading. Entering the constellation lobby has both a success and a failure handler.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SyncRoleTimeEggInfo, OnSyncRoleTimeEggInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetConstellationMatchInfoRes, OnGetConstellationMathInfoRes);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_EnterConstellationLobbySuc, OnTryEnterConstellationLobbySuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_EnterConstellationLobbyFail, OnTryEnterConstellationFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ConstellationMatchSuc, OnConstellationMatchSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestEncounterMatchSuc, OnEnterEncounterSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetEncounterReward, OnGetEncounterReward);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SendEncounterTakePhotoSuc, OnEncounterTakePhotoSuc);

        // Player search results and the player rename result use two unrelated ids.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_FindPlayer, OnGetFindPlayer);
        // OnChangeName handles the player's own name. Dance group names go to OnChangeNameRes and
        // pet names go to OnChangePetName, which are three separate paths.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ChangePlayerNameResult, OnChangeName);

        // Recharge reward enabling and the recharge reward rules have separate handlers, apart
        // from the recharge info ids earlier.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RechargeRewardsEnableSuc, OnRechargeRewardEnableSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetRechargeRewardsRulesSuc, OnRechargeRewardsRulesSuc);
        
        // CompleteDanceAni is bound without the On prefix, like several other handlers in this
        // method.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_CompleteDanceAni, CompleteDanceAni);

        
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_NearbyPlayers, OnGetNearbyPlayers);
        // First payment state and first payment rewards are separate from the GetFirstReChargeGift
        // id registered earlier, which goes to OnFinishFirstRecharge.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SyncFirstRechargeGiftState, OnFirstPaymentStateChange);
        NetObserver.AddNetMsgProcessor((int) GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes, OnGetFirstRechargeRewards);
        
        // The transform id refresh and the two buff ids share the same int-keyed table.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_TransformIDRefresh), OnRefreshTransformID);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetAllBuff, OnGetAllBuff);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_UnApplyBuff, OnUnApplyBuff);


        // Star rewards, lantern rubbing, crystal purchase and recovery, zone and stage info, stage
        // entry and stage end all register after LanternLogic has registered through the same
        // observer.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetStarRewardSuc, OnGetStarRewardSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RubLanternSuc, OnRubLanternRewardSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_BuyCrystalSuc, OnBuyCrystalSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_CrystalRecover, OnCrystalRecover);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SendInstanceZoneInfo, OnGetInstanceZoneInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SendZoneStageInfo, OnGetZoneStageInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_EnterStageSuc, OnEnterStageSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_LanternStageEnd, OnLanternStageEnd);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetLanternRequest, OnGetLanternRequest);
        // Answering a lantern request has only a failure id here; the request itself arrives on
        // GetLanternRequest, just above.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_AnswerLanternRequestFail, OnAnswerLanternRequestFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RefreshMyLanternRank, OnRefreshMyLanternRank);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestLanternRankListRes, OnGetMyLanternRank);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestLanternStoryRes, OnGetLanternStory);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestLanternStoryFail, OnGetLanternStoryFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetLanternBaseInfoResult, OnGetLanternBaseInfo);
        // A friend giving vit arrives on GiveVitToFriendNotice and goes to
        // OnGetLanternNewVitNotice.
        NetObserver.AddNetMsgProcessor((int) GameMsgType.MSG_S2C_GiveVitToFriendNotice, OnGetLanternNewVitNotice);
        // SelfDefStrSkipSuc is handled by OnSkipStageSuc. Trace this message by the id, since its
        // name differs from the handler's.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SelfDefStrSkipSuc, OnSkipStageSuc);

        // The main and themed stage lists have separate handlers. The friend invite refresh that
        // follows also has its own handler.
        NetObserver.AddNetMsgProcessor((int) GameMsgType.MSG_S2C_RequestMainStageListRes, OnGetMainStageList);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestThemedStageListRes, OnGetThemedStageList);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RefreshFriendInviteInfo, OnRefreshFriendInviteInfo);

        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ExchangePieceRewardSuc, OnExchangePieceRewardSuc);
        

        // Fetching a cool down and a pushed cool down update are two separate ids.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetCoolDown, OnGetCoolDown);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_UpdateCoolDown, OnUpdateCoolDown);

        // Player settings arrive on SendPlayerSetting. Saving an option reports on
        // OptionSettingSuc with its own handler.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SendPlayerSetting, OnGetPlayerSettingSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_OptionSettingSuc, OnOptionSettingSuc);


        // The account login result is registered late in this method, so it reaches the table only
        // if every earlier call returned normally.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_ACCOUNT_LoginResult, OnRoleLoginRes);

        #region 分享
        // The social share ids all have distinct handlers. The mall share id goes to
        // OnActivitySocialShareFirst.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SocialShare, OnSocialShare);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ActivitySocialShare, OnActivitySocialShare);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_MALL_CAN_SHARE, OnActivitySocialShareFirst);
        #endregion

         #region 结婚
        // Blessing, divorce, allowed currency list and charge device ids are registered in this
        // region; the region does not change how any of them is dispatched.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_BlessingNotify, OnBlessingNotify);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ReciveDivorceAction, OnReciveDivorceAction);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestCompulsoryDivorceSuc, OnCompulsoryDivorceSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_EnterDivorceAnimationSuc, OnEnterDivorceAnimationSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DivorceHaveNewCouple, OnDivorceHaveNewCouple);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_AllowCurrencyList, OnGetAllowCurrencyList);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestDivorceSuc, OnRequestDivorceSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ValidChargeDevice, OnValidChargeDevice);
        #endregion

        #region 宠物

        // Pet ids cover the incubation room, carry, rename, grids, quality, upgrade, feeding,
        // skills, exchange, changes and the library, each bound to one handler.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_Pet_EnterIncubationRoomRes, OnGetPetEnterIncubationRoomRes);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SyncPetCommonInfo, OnSyncPetCommonInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestUnloadCarryPetRes, OnUnloadCarryPet);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestChangeCarryPetRes, OnChangeCarryPet);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestChangePetNameRes, OnChangePetName);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestUnlockPetGridRes, OnUnlockPetGrid);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestImproveQualityRes, OnGetImproveRes);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestUpgradeRes, OnGetUpgradeRes);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestFeedingRes, OnGetFeedingRes);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_Pet_RequestTrainingSkillRes, OnGetTrainingSkillRes);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestResetSkillsRes, OnGetResetSkillRes);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_CastPetDanceSkill, OnCastPetDanceSkill);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_PetGetExchangeListRes, OnMsg_GetExchangeCurPagePets);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_PetExchangeRes, OnMsg_ExchangeResult);
        // Changes to other players' pets and to this player's pet use separate ids and handlers,
        // so updates for one never run the other's path.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SyncPetChangedInfo, OnOtherPetChange);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SyncSelfPetChangedInfo, OnSelfPetChange);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RefreshPetSkillList, OnPetSkillChange);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_Pet_GetPetLibraryRes, OnMsg_GetLibraryBaseInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_Pet_GetPetLibraryTypeListRes, OnMsg_GetLibraryPetList);
        #endregion

        #region 导播间
        // This id is spelled with Msg_ rather than MSG_, but it is a GameMsgType member and is
        // cast and registered like the rest.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.Msg_S2C_InfoCenterGetIDRes, OnMsg_InfoCenterGetIDRes);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_InfoCenterChange, OnMsg_InfoCenterChange);
        #endregion
        //组队开赛
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_SyncCeremonyConfig), OnSyncCeremonyConfig);
        // Ceremony config, apply count, state, enter, quit, refresh, other players, rookie and
        // start ids each have their own handler.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_SyncCermonyApplyTimes), OnSyncCeremonyApplyCount);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_SyncCeremonyState), OnSyncCeremonyState);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_EnterCeremonyRes), OnEnterCeremonyRes );
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_QuitCeremonyRes), OnQuitCeremonyRes );
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RefreshCeremonyRes), OnRefreshCeremonyRes);
        // Other players entering and quitting the ceremony are separate from this player's own
        // enter and quit results just above.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_OtherPlayerEnterCeremony), OtherPlayerEnterCeremony );
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_OtherPlayerQuitCeremony), OtherPlayerQuitCeremony );
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_SyncCeremonyRookie), OnSyncCeremonyRookie);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_StartCeremonyRes), OnStartCeremonyRes);
        // Starting a ceremony has both a result and a failure id, which go to two handlers.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_StartCeremonyFail), OnStartCeremonyFail);
        //炫彩光效
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_LevelUpEffectResult, OnClothEffectLevelUpResult);
        #region 勋章
        // Medal ids cover info, conditions, the library, exchange, display, activity, condition
        // rewards, init and completed ids, each with its own handler.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GET_MEDALINFO),OnMsg_GetMedalInfo);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetMedalConditionInfo),OnMsg_GetMedalCondition);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_MedalHandBook),OnMsg_GetMedalLibrary);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_MedalExchangeInfo),OnMsg_GetMedalExchangeList);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_SetMedalShow),OnMsg_GetMedalShowList);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_Medal_Exchange),OnMsg_ReturnMedalExchange);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_Medal_ActivityInfo),OnMsg_GetMedalEquipList);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_Medal_GetConditionReward),OnMsg_ReturnMedalGet);
        // Medal_Init has no special ordering role here; it is registered after the other medal ids
        // like any other call.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_Medal_Init),OnMsg_MedalInit);
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_GetCompleteMedal), OnRefreshCompleteIDList);
        //为同伴热舞功能准备配额
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RefreshQuota), OnRefreshQuota);
        #endregion


        // The challenge start result is registered alone, with no failure id beside it.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RequestStartChallengeRes), OnGetStartChallengeRes); //幸运游戏

        // Vehicle state and download progress are separate ids, each with a single handler.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_SyncPlayerVehicleState), OnSyncVehicleState); //载具
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_PlayerDownloading), OnPlayerDownLoadProgress);
        // The level refresh is registered independently of the point and money refresh ids near
        // the top.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RefreshLevel), OnRefreshLevel);
        // The experience refresh is the last registration. It runs only after every call above it,
        // module registrations included, has completed.
        NetObserver.AddNetMsgProcessor((int)(GameMsgType.MSG_S2C_RefreshExp), OnRefreshExp);

    }
}
