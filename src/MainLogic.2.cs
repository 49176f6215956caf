using Lang.Client.Net;
using LoveDance.Client;
using LoveDance.Client.Network;
using LoveDance.Common.ErrorCode;
using LoveDance.Common.Packet.ZoneServer;
using UnityEngine;
using MsgProtocol.Flatbuffer;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// Registers every incoming message this class handles on NetObserver. The feature modules go
    /// first and add their own ids. After them comes one AddNetMsgProcessor call per id. Nothing
    /// here checks whether registration already ran, so calling this method twice on the same
    /// NetObserver calls CreateLogic and AddNetMsgProcessor twice for every entry. Every handler
    /// named below is passed as a method group, so each one must match the delegate type that
    /// AddNetMsgProcessor takes.
    /// </summary>
    private void _RegNetMsg()
    {
        // Each module is built on the same NetObserver as the handlers below, so module ids and
        // this class's ids share one table keyed by int. All modules register before any id in
        // this class. An id should be registered either by a module or here, not by both, because
        // which handler then runs is decided inside AddNetMsgProcessor and not in this method.
        LoveDance.Client.Logic.Mail.MailLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.Activeness.ActivenessLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.Announcement.AnnouncementLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.LuckDraw.LuckDrawLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.MonthCard.MonthCardLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.Puzzle.PuzzleLogic.CreateLogic(NetObserver).RegistNetMessage();
        // FriendRecommendLogic registers its own friend ids, while the friend success, fail and
        // notice ids below are handled on this class. Both share the same key table.
        LoveDance.Client.Logic.Friend.FriendRecommendLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.ClothGroup.ClothGroupLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.Mall.MallSpecialLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.Experience.ExperienceLogic.CreateLogic(NetObserver).RegistNetMessage();
        // FresherQuestLogic registers its own ids, and the quest ids further down are registered
        // directly on this class. Quest handling therefore lives in both places.
        LoveDance.Client.Logic.Quest.FresherQuestLogic.CreateLogic(NetObserver).RegistNetMessage();
        // SigninLogic registers its own ids. The VIP reissue and fresher sign-in reward ids are
        // registered separately in this method.
        LoveDance.Client.Logic.Signin.SigninLogic.CreateLogic(NetObserver).RegistNetMessage();
        // LanternLogic registers its own ids on the shared NetObserver. Lantern and stage ids are
        // also registered directly further down, so the rule of one registration per id covers
        // both lists.
        LoveDance.Client.Logic.Lantern.LanternLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.Handbook.HandbookLogic.CreateLogic(NetObserver).RegistNetMessage();
        // Dance group messages are split between two places. DanceGroupChallengeLogic registers
        // its own ids, while the dance group ids listed in this method go to handlers on this
        // class. A new dance group id belongs in exactly one of the two.
        LoveDance.Client.Logic.DanceGroupChallenge.DanceGroupChallengeLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.Activity.ActivityLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.RedEnvelope.RedEnvelopeLogic.CreateLogic(NetObserver).RegistNetMessage();
        LoveDance.Client.Logic.MagicArray.MagicArrayLogic.CreateLogic(NetObserver).RegistNetMessage();
        // ItemBagLogic registers its own ids, while MsgRevItemStaticData is registered directly on
        // this class further down.
        LoveDance.Client.Logic.Itembag.ItemBagLogic.CreateLogic(NetObserver).RegistNetMessage();

        //断线、连接成功
        NetObserver.AddNetMsgProcessor((int)(NetCmd.NET_DISCONNECTED), OnDisconnect);
        // Connect and disconnect are NetCmd values rather than game messages, but they go through
        // the same int-keyed table. Their numbers therefore must not coincide with any
        // eServerNetMessage or eClientNetMessage id registered here.
        NetObserver.AddNetMsgProcessor((int)(NetCmd.NET_CONNECTED), OnConnected);

        // Role creation and role request are two ids with two handlers.
        NetObserver.AddNetMsgProcessor((int) eServerNetMessage.CreateRoleRes, OnCreateRole);
        // The key is only the int value after the cast. Ids from eClientNetMessage are registered
        // as incoming messages exactly like eServerNetMessage ones. The enum type is dropped by
        // the cast, so a member of one enum with the same number as a member of the other would
        // land on the same key.
        NetObserver.AddNetMsgProcessor((int) eClientNetMessage.RequestRole, OnRequireRole);

        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.BeAskedFor, OnBeAskedFor);
        // HeartBeatRequest is a different id from the SetHeartBeatTeam, SetHeartBeatMark and
        // HeartBeatMakeFriend ids registered later.
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.HeartBeatRequest, OnHeartBeatRequest);

        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.Msg_RefreshPt), OnRefreshPt);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgRefreshPtBind), OnRefreshPtBind);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.Msg_RefreshMoney), OnRefreshMoney);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.Msg_RefreshChange), OnRefreshChange);

        NetObserver.AddNetMsgProcessor((int) (eServerNetMessage.CreateRoomSuc), OnCreateRoom);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.AutoMatchRetRes), OnAutoMatch);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.QuitRoomSuc), OnQuitRoom);
        NetObserver.AddNetMsgProcessor((int) (eServerNetMessage.StartPrepareRoom ), OnPrepareRoom);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.StartRoomSuc), OnStartRoom);
        // EndRoomSuc and GetRoomEndReward, registered under the settlement heading, are separate
        // messages with separate handlers.
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.EndRoomSuc), OnEndRoom);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgEnterPlayer), OnEnterPlayer);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgQuitPlayer), OnQuitPlayer);
        // MsgQuitMany is a separate id from MsgQuitPlayer and has its own handler. Changes to how
        // leaving players are removed from the room concern both handlers.
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgQuitMany), OnQuitMany);
        NetObserver.AddNetMsgProcessor((int) (eServerNetMessage.ChangRoomInfoSuc), OnChangeRoomInfo);
        NetObserver.AddNetMsgProcessor((int) (eServerNetMessage.ChangeMusicRes), OnChangeMusicInfo);
        NetObserver.AddNetMsgProcessor((int) (eServerNetMessage.ChangeRoleRes), OnChangeRoleType);
        NetObserver.AddNetMsgProcessor((int) (eServerNetMessage.ChangeStateRes), OnChangeRoleState);
        NetObserver.AddNetMsgProcessor((int) (eServerNetMessage.ChangeRoomPosRes), OnChangeRoomPosState);
        NetObserver.AddNetMsgProcessor((int) (eServerNetMessage.SetRoomHostSuc), OnSetHostSuc);

        NetObserver.AddNetMsgProcessor((int) (eServerNetMessage.MsgGetSwitchLineRes), OnGetSwitchLineRes);

        NetObserver.AddNetMsgProcessor((int) (eServerNetMessage.SwitchRoomTeamModeSuc), OnSwitchRoomTeamModeSuc);
        NetObserver.AddNetMsgProcessor((int) (eServerNetMessage.JoinRoomTeamSuc), OnJoinRoomTeamSuc);
        NetObserver.AddNetMsgProcessor((int) (eServerNetMessage.UpdateRoleRoomTeamInfo), OnUpdateRoleRoomTeamInfo);
        NetObserver.AddNetMsgProcessor((int) (eServerNetMessage.UpdateWholeRoomTeamInfo), OnUpdateWholeRoomTeamInfo);

        // Friend request outcomes come as paired success and fail ids. Each half of a pair needs
        // its own registration and handler.
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.AcceptFriendSuc), OnAcceptFriendSuc);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.AcceptFriendFail), OnAcceptFriendFail);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.NotityHasBeenAcceptedMsg), OnNotityHasBeenAcceptedMsg);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.BlackListAddSucc), OnBlackListAddSucc);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.BlackListAddFail), OnBlackListAddFail);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.BlackFriendRemoveSuc), OnBlackFriendRemoveSuc);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.BlackFriendRemoveFail), OnBlackFriendRemoveFail);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.UpdateFriendInfo), OnUpdateFriendInfo);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.FriendRemoveSuc), OnFriendRemoveSuc);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.FriendRemoveFail), OnFriendRemoveFail);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.FriendApplicationResult), OnFriendApplicationResult);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.FriendRefuseSucc), OnFriendRefuseSucc);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.FriendRefuseFail), OnFriendRefuseFail);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.GetFriendOnLineInfoResult), GetFriendOnLineInfoResult);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.SendFriendApplySuc), OnSendFriendApplySuc);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.SendFriendApplyFail), OnSendFriendApplyFail);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.BlackFriendAddFail), OnBlackFriendAddFail);

        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.OtherFriendRemove), OnOtherFriendRemove);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.OtherBlackRemove), OnOtherBlackRemove);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.TempPlayerSuc), OnTempPlayerSuc);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.TempPlayerFail), OnTempPlayerFail);
        // The online black list query has a success id and a fail id. GetBlackList, registered
        // later, is a third id with its own handler.
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.GetBlackListOnLineSuc), OnGetBlackListOnLineSuc);
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.GetBlackListOnLineFail), OnGetBlackListOnLineFail);
        //world
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgRecvChat), OnRecvChat);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgRecvWhisper), OnRecvWhisper);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.AutoSpeechResponse), OnAutoSpeechResponse);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.SyncAutoChatInfo), OnSyncAutoChatInfo);

        //签到 vip补签
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgGetSignInVipReissue), OnGetSignInVipReissue);
        //充值
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgGetReChargeInfo), OnGetReChargeInfo);
        // The recharge info, recharge user and award ids are three separate keys. A reply under
        // any one of them reaches only its own handler.
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgGetReChargeUser), OnGetReChargeUser);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgGetReChargeAwardSuc), OnGetReChargeAwardSuc);
        //商店
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgGetGoodsResult), OnGetGoodsResult);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgGetAllGoodsResult), OnGetAllGoodsResult);
		
        //任务
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgGetQuestList), OnMsgGetQuestList);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgGetQuestState), OnMsgGetQuestState);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgAcceptQuestResult), OnAcceptQuestResult);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgGetQuestRewardResult), OnGetQuestRewardResult);
        // Quest static data arrives under two ids, MsgRcvQuestStaticInfo and
        // MsgRcvQuestNewStaticInfo, and each goes to its own handler.
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgRcvQuestStaticInfo), OnRcvQuestStaticBinData);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgRcvQuestNewStaticInfo), OnRcvQuestNewStaticBinData);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgQuestStateChanged), OnQuestStateChanged);
        
        //首充
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgFinishFirstRecharge), OnFinishFirstRecharge);

        //商店

        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgEnterMallRemaind), OnEnterMallRemaind);

        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.msgInviteeNotice, OnInviteeNotice);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.msgInviteeFail, OnInviteeFail);
        

        //引导事件
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.CompleteTeachGuideSuc, CompleteTeachGuideSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.CompleteProcGuideSuc, CompleteProcGuideSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.SimulateBoxItem, OnSimulateBoxItem);

        //跳舞团
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.GetMyDanceGroup), GetMyDanceGroup);//DanceGroupListInfoRes
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.EnterDanceGroup), EnterDanceGroup);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.DanceGroupKickOut), DanceGroupKickOut);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.QuitDanceGroup), QuitDanceGroupRes);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.DanceGroupRemoved), DanceGroupRemoved);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.UpdateMyDanceGroupInfo), UpdateMyDanceGroupInfo);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.AddMyDanceGroupMember), AddMyDanceGroupMember);//DanceGroupMemberInfoRes
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.UpdateMyDanceGroupMember), UpdateMyDanceGroupMember);//DanceGroupMemberInfoRes
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.RemoveMyDanceGroupMember), RemoveMyDanceGroupMember);//DanceGroupMemberInfoRes
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.UpdateApplyMember), UpdateApplyMember);//DanceGroupMemberInfoRes
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.RemoveApplyMember), RemoveApplyMember);//DanceGroupMemberInfoRes
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.DanceGroupUpgrade), DanceGroupUpgrade);
        // This ChangeName id goes to OnChangeNameRes. MsgChangeName further down is a different id
        // with its own handler, OnChangeName. The two are easy to mix up when editing either one.
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.ChangeName), OnChangeNameRes);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.UpdateDanceGroupAnnounce), UpdateDanceGroupAnnounce);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.UpdateDanceGroupProfile), UpdateDanceGroupProfile);

        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.InviteDanceGroupMemberResult), OnInviteDanceGroupMemberResult);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.BeInvitedAsDanceGroupMember), OnBeInvitedAsDanceGroupMember);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.AcceptDanceGroupMemberInvitationResult), OnAcceptDanceGroupMemberInvitationResult);
        

        //打卡挑战活动
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgGetHourlyBasisReward), OnGetHourlyBasisReward);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgGetLevelUpReward), OnGetLevelUpReward);

        //幸运勋章
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.Msg_UpdateBuyItemGotMedal), OnMsg_UpdateBuyItemGotMedal);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.Msg_SpendForMedalRewardSuc), OnMsg_SpendForMedalRewardSuc);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.Msg_SpendForMedalRewardFail), OnMsg_SpendForMedalRewardFail);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.Msg_BuyItemGotMedalRewardSuc), OnMsg_BuyItemGotMedalRewardSuc);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.Msg_BuyItemGotMedalRewardFail), OnMsg_BuyItemGotMedalRewardFail);

        //亲密度
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.GetCoupleApply), OnGetCoupleApply);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.GetCoupleReply), OnGetCoupleReply);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.NotifyBeSeparated), NotifyBeSeparated);
        // NotifyBeDeleted is routed to NotifyBeSeparated, the same handler as the line above, so
        // that one method receives two different ids. Splitting or renaming it must keep both
        // registrations pointing at a method that can handle either message.
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.NotifyBeDeleted), NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.RefreshIntimacy), RefreshCoupleIntimacy);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.RefreshCoupleTitle), RefreshCoupleTitle);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.RefreshCoupleName), RefreshCoupleName);

        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.PerpareWeddingRemind), PerpareWeddingRemind);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.StartWedding), StartWedding);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.EnterWeddingRoom), EnterWeddingRoom);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.QuitWeddingRoom), QuitWeddingRoom);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.EnterWeddingPlayer), EnterWeddingPlayer);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.QuitWeddingPlayer), QuitWeddingPlayer);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.KickWeddingPlayerSuc), KickWeddingPlayerSuc);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.ChangeWeddingRoomPwd), ChangeWeddingRoomPwd);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.SetWeddingPlayerType), SetWeddingPlayerType);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.ChangeWeddingPlayerType), ChangeWeddingPlayerType);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.WeddingRoomStateChange), WeddingRoomStateChange);
		

        //摆摊
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgPlayerMoveResult), OnPlayerMoveResult);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgPlayerMoveTypeResult), OnPlayerMoveTypeResult);
        //开启宝箱
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.msgOpenBoxResult), OnOpenBoxResult);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.msgOpenPackageResult), OnOpenPackageResult);
        
        //VIP
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.LevelUpReward), OnLevelUpReward);
        // VIP changes reach this class under two ids. UpdateVIPInfo arrives here, and
        // NotifyRoleVIPInfoChanged, in the equipment region, goes to OnNotifyRoleVIPInfoChanged.
        // Any change to how VIP info is kept on the client concerns both handlers.
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.UpdateVIPInfo), OnUpdateVIPInfo);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.GetOpenVipFrom), OnGetOpenVipFrom);
        // This VIP block mixes both enums. GetVipExtraReward comes from eServerNetMessage while
        // the three lines above come from eClientNetMessage, and only the resulting int matters.
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.GetVipExtraReward), OnGetVipExtraReward);

        //结算
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.GetRoomEndReward), OnGetRoomEndReward);


        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.GetBlessFriendReward), OnGetBlessFriendReward);

        #region 更换部件
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.ChangeEquipItemFail, OnChangeEquipItemFail);
        // This is the second VIP info id. It sits in the equipment region but is registered the
        // same way as every other id.
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.NotifyRoleVIPInfoChanged, OnNotifyRoleVIPInfoChanged);
        #endregion
        #region 高级舞室
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgEnterStudioSuc, OnEnterStudioSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgQuitStudioSuc, OnQuitStudioSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgCloseStudioInform, OnStudioCloseNotification);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgInviteeStudioNotice, OnInviteeStudioNotice);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgChangeStudioStateSuc, OnStudioChangeStateSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgNotifyChangeStudioState, OnNotifyChangeStudioState);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgNotifyStudioPlayerState, OnNotifyStudioPlayerState);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgNotifyStudioSoonClose, OnNotifyStudioSoonClose);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgQuitStudioPlayer, OnQuitStudioPlayer);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgChangeMovementSuc, OnChangeMovementSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgInViteeResponseFail, OnInViteeResponseFail);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgRenewSuc, OnRenewSuc);
        NetObserver.AddNetMsgProcessor((int) eClientNetMessage.MsgEnterStudioPlayer, OnEnterStudioPlayer);
        #endregion


        #region item
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgRevItemStaticData), OnRevItemStaticData);
        #endregion

        #region 露天舞台
        // Entering the amusement room uses EnterAmusementRoom, while quitting uses
        // MsgQuitAmusementRoom. Player-level enter and quit are separate ids again, so the room
        // and player notices need separate handlers.
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.EnterAmusementRoom), OnEnterAmusementRoom);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgQuitAmusementRoom), OnQuitAmusementRoom);

        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgPlayerEnterAmusement), OnPlayerEnterAmusement);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgPlayerQuitAmusement), OnPlayerQuitAmusement);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgChangeAmusementInfo), OnChangeAmusementInfo);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgChangeAmusementHost), OnChangeAmusementHost);

        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgBeInvitedAmusement, OnBeInvitedAmusement);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgResponseInvitFail, OnResponseInvitFail);

        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgDoActionSuc, OnDoActionSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgAmusementEvent, OnAmusementEvent);
        #endregion
        

        #region 绑定邀请
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.Msg_BindInvitationInfoSuc), OnBindInvitationInfoSuc);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.Msg_BindInvitationInfoFail), OnBindInvitationInfoFail);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.Msg_GetInvitationInfoSuc), OnGetInvitationInfoSuc);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.Msg_GetInvitationInfoFail), OnGetInvitationInfoFail);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.Msg_GetInvitationRewardSuc), OnGetInvitationRewardSuc);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.Msg_GetInvitationRewardFail), OnGetInvitationRewardFail);
        #endregion
        //兆佬上进
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.UpgradeInstanllerSuc, OnUpgradeInstanller);//兆佬上进
        //黑名单列表信息
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetBlackList, OnGetBlackList);
        #region 跳舞团
        // GetMyDanceGroupInfo is a different id from GetMyDanceGroup at the top of the earlier
        // dance group block, and each has its own handler. Dance group ids are registered in both
        // places, so search both when adding or moving one.
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetMyDanceGroupInfo, OnGetMyDanceGroupInfo);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgSelectDanceGroupTuanhui, OnSelectDanceGroupTuanhui);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgUnlockDanceGroupTuanhui, OnUnlockDanceGroupTuanhui);
        //乐星活动
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.DanceGroupActivityStarGetInfo, OnDanceGroupActivityStarGetInfo);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.DanceGroupActivityAddPower, OnDanceGroupAcitivityAddPower);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.DanceGroupActivityAddPowerNotify, DanceGroupActivityAddPowerNotify);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.DanceGroupActivityStarOpenPacketResult, DanceGroupActivityStarOpenPacketResult);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.DanceGroupGetRecordsResult, DanceGroupGetRecordsResult);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.DanceGroupAddRecordsNotify, DanceGroupAddRecordsNotify);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.DanceGroupChangeDayNotify, DanceGroupChangeDayNotify);

        #endregion
        //新手签到
        NetObserver.AddNetMsgProcessor((int) (eClientNetMessage.MsgFresherAllSignReward), OnFresherAllSignReward);
        //任务：接取新功能跳转类任务提示
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgUpdateQuestCount), OnUpdateQuestCount);
        
        #region 热舞直播
        //全民偶像赛
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgEnterLiveLobbyRes, OnEnterLiveLobbyRes);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgCreateLiveRoomSuc, OnCreateLiveRoomSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgLiveRoomEnterPlayer, OnLiveRoomEnterPlayer);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgLiveRoomEnterAudience, OnLiveRoomEnterAudience);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgQuitLiveRoom, OnQuitLiveRoom);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgSetDefaultCloth, OnSetDefaultCloth);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgCloseLiveRoomSuc, OnCloseLiveRoomSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgUpdateLiveRoomDancer, OnUpdateLiveRoomDancer);
        //健康系统 防沉迷
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.MsgAntiAddictionTip, OnAntiAddictionTip);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.GetRatingNotification, OnGetRatingNotification);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetMyAuditionScore, OnGetMyAuditionScore);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.UpdateVoteStateSuc, OnUpdateVoteStateSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.LiveLobbyAutoMatch, OnLiveLobbyAutoMatch);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.SyncMyAuditionScore, OnSyncMyAuditionScore);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgDancerVoteInfo, OnDancerVoteInfo);
        #endregion

        ///心跳匹配
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.SetHeartBeatTeam), OnSetHeartBeatTeam);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.SetHeartBeatMark), OnSetHeartBeatMark);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.HeartBeatMakeFriend), OnHeartBeatMakeFriend);
        //UCVIP
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.GetUCVIPStateSuc, OnGetUCVIPStateSuc);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.GetUCVIPDetailSuc, OnGetUCVIPDetailSuc);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.GetUCVIPExpRewardSuc, OnGetUCVIPExpRewardSuc);
        
        // Success and failure replies are separate ids, and each is registered on its own.
        // GetUCVIPStateFail and GetUCVIPDetailFail pair with the state and detail success ids
        // above.
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.GetUCVIPStateFail, OnGetUCVIPStateFail);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.GetUCVIPDetailFail, OnGetUCVIPDetailFail);
        
	    //等级补偿
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetRecompenstateRes, OnGetRecompenstateRes);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.SyncRecompenstateData, OnSyncRecompenstateData);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetRecompenstateFail, OnGetRecompenstateFail);

        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgChangeRoomColorSuc, OnChangeRoomColorSuc);
        //邂逅活动
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgQueryTimeEggReward, OnQueryTimeEggReward);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgSyncRoleTimeEggInfo, OnSyncRoleTimeEggInfo);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgGetConstellationMathInfoRes, OnGetConstellationMathInfoRes);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgTryEnterConstellationLobbySuc, OnTryEnterConstellationLobbySuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgTryEnterConstellationFail, OnTryEnterConstellationFail);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgConstellationMatchSuc, OnConstellationMatchSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgEnterEncounterSuc, OnEnterEncounterSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgGetEncounterReward, OnGetEncounterReward);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgEncounterTakePhotoSuc, OnEncounterTakePhotoSuc);

        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgGetFindPlayer, OnGetFindPlayer);
        // This is a separate id from the ChangeName entry in the dance group block, and it has a
        // separate handler.
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgChangeName, OnChangeName);

        // These recharge reward ids are separate from the MsgGetReChargeInfo, MsgGetReChargeUser
        // and MsgGetReChargeAwardSuc ids registered near the top, and each has its own handler.
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgRechargeRewardEnableSuc, OnRechargeRewardEnableSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgRechargeRewardsRulesSuc, OnRechargeRewardsRulesSuc);
        
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.CompleteDanceAni, CompleteDanceAni);

        
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgGetNearbyPlayers, OnGetNearbyPlayers);
        // First-recharge state arrives under several ids: MsgFinishFirstRecharge earlier, and
        // FirstPaymentStateChange and GetFirstRechargeRewards here. Each has its own handler, so
        // code that reads that state is spread across all three.
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.FirstPaymentStateChange, OnFirstPaymentStateChange);
        NetObserver.AddNetMsgProcessor((int) eClientNetMessage.GetFirstRechargeRewards, OnGetFirstRechargeRewards);
        
        // RefreshTransformID comes from eServerNetMessage, while the buff ids on the next two
        // lines come from eClientNetMessage. All three share the same int-keyed table.
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.RefreshTransformID), OnRefreshTransformID);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetAllBuff, OnGetAllBuff);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.UnApplyBuff, OnUnApplyBuff);


        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetStarRewardSuc, OnGetStarRewardSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.RubLanternRewardSuc, OnRubLanternRewardSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.BuyCrystalSuc, OnBuyCrystalSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.CrystalRecover, OnCrystalRecover);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetInstanceZoneInfo, OnGetInstanceZoneInfo);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetZoneStageInfo, OnGetZoneStageInfo);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.EnterStageSuc, OnEnterStageSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgLanternStageEnd, OnLanternStageEnd);
        // Stage ids are routed to handlers named after lanterns. StageEventRequest goes to
        // OnGetLanternRequest, and AnswerStageRequestFail on the next line goes to
        // OnAnswerLanternRequestFail. Trace these by id, not by handler name.
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.StageEventRequest, OnGetLanternRequest);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.AnswerStageRequestFail, OnAnswerLanternRequestFail);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.RefreshMyLanternRank, OnRefreshMyLanternRank);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetMyLanternRank, OnGetMyLanternRank);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetLanternStory, OnGetLanternStory);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetLanternStoryFail, OnGetLanternStoryFail);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetLanternBaseInfo, OnGetLanternBaseInfo);
        NetObserver.AddNetMsgProcessor((int) eClientNetMessage.GetLanternNewVitNotice, OnGetLanternNewVitNotice);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.SkipStageSuc, OnSkipStageSuc);

        NetObserver.AddNetMsgProcessor((int) eClientNetMessage.GetMainStageList, OnGetMainStageList);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetThemedStageList, OnGetThemedStageList);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.RefreshFriendInviteInfo, OnRefreshFriendInviteInfo);

        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.ExchangePieceRewardSuc, OnExchangePieceRewardSuc);
        

        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetCoolDown, OnGetCoolDown);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.UpdateCoolDown, OnUpdateCoolDown);

        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetPlayerSettingSuc, OnGetPlayerSettingSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.OptionSettingSuc, OnOptionSettingSuc);


        // RoleLoginRes is registered in the same pass as every other id.
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.RoleLoginRes, OnRoleLoginRes);

        #region 分享
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgSocialShare, OnSocialShare);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgActivitySocialShare, OnActivitySocialShare);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgActivitySocialShareFirst, OnActivitySocialShareFirst);
        #endregion

         #region 结婚
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgBlessingNotify, OnBlessingNotify);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgReciveDivorceAction, OnReciveDivorceAction);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgCompulsoryDivorceSuc, OnCompulsoryDivorceSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgEnterDivorceAnimationSuc, OnEnterDivorceAnimationSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgDivorceHaveNewCouple, OnDivorceHaveNewCouple);
        // Regions only group source lines and have no effect on registration. GetAllowCurrencyList
        // and ValidChargeDevice are registered no differently because they sit in this region.
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.GetAllowCurrencyList, OnGetAllowCurrencyList);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.RequestDivorceSuc, OnRequestDivorceSuc);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.ValidChargeDevice, OnValidChargeDevice);
        #endregion

        #region 宠物

        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_GetPetEnterIncubationRoomRes, OnGetPetEnterIncubationRoomRes);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_SyncPetCommonInfo, OnSyncPetCommonInfo);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_UnloadCarryPet, OnUnloadCarryPet);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_ChangeCarryPet, OnChangeCarryPet);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_ChangePetName, OnChangePetName);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_UnlockPetGrid, OnUnlockPetGrid);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_GetImproveRes, OnGetImproveRes);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_GetUpgradeRes, OnGetUpgradeRes);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_GetFeedingRes, OnGetFeedingRes);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_GetTrainingSkillRes, OnGetTrainingSkillRes);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_GetResetSkillRes, OnGetResetSkillRes);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_CastPetDanceSkill, OnCastPetDanceSkill);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_GetExchangeCurPagePets, OnMsg_GetExchangeCurPagePets);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_ExchangeResult, OnMsg_ExchangeResult);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_OtherPetChange, OnOtherPetChange);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_SelfPetChange, OnSelfPetChange);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_PetSkillChange, OnPetSkillChange);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_GetLibraryBaseInfo, OnMsg_GetLibraryBaseInfo);
        NetObserver.AddNetMsgProcessor((int)eServerNetMessage.Msg_GetLibraryPetList, OnMsg_GetLibraryPetList);
        #endregion

        #region 导播间
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.Msg_InfoCenterGetIDRes, OnMsg_InfoCenterGetIDRes);
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.Msg_InfoCenterChange, OnMsg_InfoCenterChange);
        #endregion
        //组队开赛
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.SyncCeremonyConfig), OnSyncCeremonyConfig);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.SyncCeremonyApplyCount), OnSyncCeremonyApplyCount);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.SyncCeremonyState), OnSyncCeremonyState);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.EnterCeremonyRes), OnEnterCeremonyRes );
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.QuitCeremonyRes), OnQuitCeremonyRes );
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.RefreshCeremonyRes), OnRefreshCeremonyRes);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.OtherPlayerEnterCeremony), OtherPlayerEnterCeremony );
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.OtherPlayerQuitCeremony), OtherPlayerQuitCeremony );
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.SyncCeremonyRookie), OnSyncCeremonyRookie);
        // Starting a ceremony has a success id and a fail id, each with its own handler.
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.StartCeremonyRes), OnStartCeremonyRes);
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.StartCeremonyFail), OnStartCeremonyFail);
        //炫彩光效
        NetObserver.AddNetMsgProcessor((int)eClientNetMessage.MsgClothEffectLevelUpResult, OnClothEffectLevelUpResult);
        #region 勋章
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgGetMedalInfo),OnMsg_GetMedalInfo);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgGetMedalCondition),OnMsg_GetMedalCondition);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgGetMedalLibrary),OnMsg_GetMedalLibrary);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgGetMedalExchangeList),OnMsg_GetMedalExchangeList);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgGetMedalShowList),OnMsg_GetMedalShowList);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgReturnMedalExchange),OnMsg_ReturnMedalExchange);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgGetMedalEquipList),OnMsg_GetMedalEquipList);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgReturnMedalGet),OnMsg_ReturnMedalGet);
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.MsgMedalInit),OnMsg_MedalInit);
        // RefreshCompleteIDList sits among the medal ids but is an independent id with its own
        // handler.
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.RefreshCompleteIDList), OnRefreshCompleteIDList);
        //为同伴热舞功能准备配额
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgRefreshQuota), OnRefreshQuota);
        #endregion


        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.GetStartChallengeRes), OnGetStartChallengeRes); //幸运游戏

        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgSyncVehicleState), OnSyncVehicleState); //载具
        NetObserver.AddNetMsgProcessor((int)(eClientNetMessage.MsgPlayerDownLoadProgress), OnPlayerDownLoadProgress);
        // Msg_RefreshLevel comes from eServerNetMessage and is registered independently of the
        // point and money refresh ids near the top.
        NetObserver.AddNetMsgProcessor((int)(eServerNetMessage.Msg_RefreshLevel), OnRefreshLevel);

    }
}
