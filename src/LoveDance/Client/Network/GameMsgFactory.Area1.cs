namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        /// <summary>
        /// The messages of area 1 whose classes wait on classes of other branches; its body is in
        /// GameMsgFactory.Area1.Waiting.cs, which comes into the build once they are merged.
        /// </summary>
        static partial void RegisterArea1Waiting();

        /// <summary>
        /// The server-to-client messages of area 1, one line each:
        /// Register(GameMsgType.MSG_S2C_Foo, GameMsg_S2C_Foo.CreateMsg);
        /// </summary>
        static partial void RegisterArea1()
        {
            Register(GameMsgType.MSG_S2C_LevelUpReward, GameMSG_S2C_LevelUpReward.CreateMsg);
            Register(GameMsgType.MSG_S2C_NotifyRoleVIPInfoChanged, GameMSG_S2C_NotifyRoleVIPInfoChanged.CreateMsg);
            Register(GameMsgType.MSG_HeartBeatRequest, GameMsg_HeartBeatRequest.CreateMsg);
            Register(GameMsgType.MSG_S2C_AcceptApplicationFail, GameMsg_S2C_AcceptApplicationFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_AddBlackListFail, GameMsg_S2C_AddBlackListFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_AutoSpeechResponse, GameMsg_S2C_AutoSpeechResponse.CreateMsg);
            Register(GameMsgType.MSG_S2C_BindInvitationCodeSuc, GameMsg_S2C_BindInvitationCodeSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_BlessingNotify, GameMsg_S2C_BlessingNotify.CreateMsg);
            Register(GameMsgType.MSG_S2C_CompleteDanceAni, GameMsg_S2C_CompleteDanceAni.CreateMsg);
            Register(GameMsgType.MSG_S2C_CompleteProcGuideSuc, GameMsg_S2C_CompleteProcGuideSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_CompleteTeachGuideSuc, GameMsg_S2C_CompleteTeachGuideSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_CrystalRecover, GameMsg_S2C_CrystalRecover.CreateMsg);
            Register(GameMsgType.MSG_S2C_DivorceHaveNewCouple, GameMsg_S2C_DivorceHaveNewCouple.CreateMsg);
            Register(GameMsgType.MSG_S2C_EnterLiveLobbyRes, GameMsg_S2C_EnterLiveLobbyRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_ExchangePieceRewardSuc, GameMsg_S2C_ExchangePieceRewardSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_FriendRefuseSucc, GameMsg_S2C_FriendRefuseSucc.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetOpenVipFrom, GameMsg_S2C_GetOpenVipFrom.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetRatingNotification, GameMsg_S2C_GetRatingNotification.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetReChargeAwardSuc, GameMsg_S2C_GetReChargeAwardSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetSignInVipReissue, GameMsg_S2C_GetSignInVipReissue.CreateMsg);
            Register(GameMsgType.MSG_S2C_HasBeenRemovedBlackList, GameMsg_S2C_HasBeenRemovedBlackList.CreateMsg);
            Register(GameMsgType.MSG_S2C_PlayerDownloading, GameMsg_S2C_PlayerDownloading.CreateMsg);
            Register(GameMsgType.MSG_S2C_RefuseApplicaionFail, GameMsg_S2C_RefuseApplicaionFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_RemoveBlackListFail, GameMsg_S2C_RemoveBlackListFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_RemoveBlackListSuc, GameMsg_S2C_RemoveBlackListSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_RefreshQuota, GameMsg_S2C_RefreshQuota.CreateMsg);
            Register(GameMsgType.MSG_S2C_StartRoomSuc, GameMsg_S2C_StartRoomSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_SyncPetCommonInfo, GameMsg_S2C_SyncPetCommonInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpgradeInstanllerSuc, GameMsg_S2C_UpgradeInstanllerSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_SyncCermonyApplyTimes, GameMsg_S2C_SyncCermonyApplyTimes.CreateMsg);
            Register(GameMsgType.MSG_S2C_UnApplyBuff, GameMsg_S2C_UnApplyBuff.CreateMsg);
            Register(GameMsgType.MSG_S2C_RefreshChange, GameMsg_S2C_RefreshChange.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetAllBuff, GameMsg_S2C_GetAllBuff.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetFrindInfoListResult, GameMsg_S2C_GetFrindInfoListResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetRechargeRewardsRulesSuc, GameMsg_S2C_GetRechargeRewardsRulesSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_NotifyHasBeenAccepted, GameMsg_S2C_NotifyHasBeenAccepted.CreateMsg);
            Register(GameMsgType.MSG_S2C_QuitMany, GameMsg_S2C_QuitMany.CreateMsg);
            Register(GameMsgType.MSG_S2C_ValidChargeDevice, GameMsg_S2C_ValidChargeDevice.CreateMsg);
            Register(GameMsgType.MSG_S2C_DanceGroupAddRecordsNotify, GameMsg_S2C_DanceGroupAddRecordsNotify.CreateMsg);
            Register(GameMsgType.MSG_S2C_BindInvitationCodeFail, LoveDance.Client.Network.Activity.GameMsg_S2C_BindInvitationCodeFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetInvitationInviterInfoFail, LoveDance.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterInfoFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetInvitationInviterRewardFail, LoveDance.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterRewardFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetInvitationInviterRewardSuc, LoveDance.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterRewardSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_AmusementInviteNotice, LoveDance.Client.Network.Amusement.GameMsg_S2C_AmusementInviteNotice.CreateMsg);
            Register(GameMsgType.MSG_S2C_AmusementInviteResponseFail, LoveDance.Client.Network.Amusement.GameMsg_S2C_AmusementInviteResponseFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_AntiAddictionTip, LoveDance.Client.Network.AntiAddictionTip.GameMsg_S2C_AntiAddictionTip.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetLongActingRechargeBroadcast, LoveDance.Client.Network.Charge.GameMsg_S2C_GetLongActingRechargeBroadcast.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetLongActingRechargeInfo, LoveDance.Client.Network.Charge.GameMsg_S2C_GetLongActingRechargeInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_SyncAutoChatInfo, LoveDance.Client.Network.Chat.GameMsg_S2C_SyncAutoChatInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetConstellationMatchInfoRes, LoveDance.Client.Network.Constellation.GameMsg_S2C_GetConstellationMatchInfoRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetCoupleApply, LoveDance.Client.Network.Couple.GameMsg_S2C_GetCoupleApply.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateCoupleIntimacy, LoveDance.Client.Network.Couple.GameMsg_S2C_UpdateCoupleIntimacy.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateCoupleName, LoveDance.Client.Network.Couple.GameMsg_S2C_UpdateCoupleName.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateCoupleTitle, LoveDance.Client.Network.Couple.GameMsg_S2C_UpdateCoupleTitle.CreateMsg);
            Register(GameMsgType.MSG_S2C_AllowCurrencyList, LoveDance.Client.Network.Currency.GameMsg_S2C_AllowCurrencyList.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetCoupleReply, LoveDance.Client.Network.Couple.GameMsg_S2C_GetCoupleReply.CreateMsg);
            Register(GameMsgType.MSG_S2C_AcceptDanceGroupMemberInvitationResult, LoveDance.Client.Network.DanceGroup.GameMsg_S2C_AcceptDanceGroupMemberInvitationResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_AddDanceGroupMember, LoveDance.Client.Network.DanceGroup.GameMsg_S2C_AddDanceGroupMember.CreateMsg);
            Register(GameMsgType.MSG_S2C_BeInvitedAsDanceGroupMember, LoveDance.Client.Network.DanceGroup.GameMsg_S2C_BeInvitedAsDanceGroupMember.CreateMsg);
            Register(GameMsgType.MSG_S2C_DanceGroupChangeDayNotify, LoveDance.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupChangeDayNotify.CreateMsg);
            Register(GameMsgType.MSG_S2C_InviteDanceGroupMemberResult, LoveDance.Client.Network.DanceGroup.GameMsg_S2C_InviteDanceGroupMemberResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_StartCeremonyFail, LoveDance.Client.Network.DanceGroupCeremony.GameMsg_S2C_StartCeremonyFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_SyncCeremonyConfig, LoveDance.Client.Network.DanceGroupCeremony.GameMsg_S2C_SyncCeremonyConfig.CreateMsg);
            Register(GameMsgType.MSG_S2C_AddBlackFriendFail, LoveDance.Client.Network.Friend.GameMsg_S2C_AddBlackFriendFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_BlackList, LoveDance.Client.Network.Friend.GameMsg_S2C_BlackList.CreateMsg);
            Register(GameMsgType.MSG_S2C_FriendApplication, LoveDance.Client.Network.Friend.GameMsg_S2C_FriendApplication.CreateMsg);
            Register(GameMsgType.MSG_S2C_HeartBeatMakeFriend, LoveDance.Client.Network.Friend.GameMsg_S2C_HeartBeatMakeFriend.CreateMsg);
            Register(GameMsgType.MSG_S2C_RefreshFriendInviteInfo, LoveDance.Client.Network.Friend.GameMsg_S2C_RefreshFriendInviteInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_RemoveFriendFail, LoveDance.Client.Network.Friend.GameMsg_S2C_RemoveFriendFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_SendFriendApplyFail, LoveDance.Client.Network.Friend.GameMsg_S2C_SendFriendApplyFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_SynExtendItemBinData, LoveDance.Client.Network.Item.GameMsg_S2C_SynExtendItemBinData.CreateMsg);
            Register(GameMsgType.MSG_S2C_AnswerLanternRequestFail, LoveDance.Client.Network.Lantern.GameMsg_S2C_AnswerLanternRequestFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetLanternRequest, LoveDance.Client.Network.Lantern.GameMsg_S2C_GetLanternRequest.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetMyAuditionScore, LoveDance.Client.Network.Lantern.GameMsg_S2C_GetMyAuditionScore.CreateMsg);
            Register(GameMsgType.MSG_S2C_InviteeFail, LoveDance.Client.Network.Lantern.GameMsg_S2C_InviteeFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_InviteeNotice, LoveDance.Client.Network.Lantern.GameMsg_S2C_InviteeNotice.CreateMsg);
            Register(GameMsgType.MSG_S2C_RefreshMyLanternRank, LoveDance.Client.Network.Lantern.GameMsg_S2C_RefreshMyLanternRank.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestLanternRankListRes, LoveDance.Client.Network.Lantern.GameMsg_S2C_RequestLanternRankListRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetMedalConditionInfo, LoveDance.Client.Network.Medal.GameMSg_S2C_GetMedalConditionInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_SetMedalShow, LoveDance.Client.Network.Medal.GameMSg_S2C_SetMedalShow.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetCompleteMedal, LoveDance.Client.Network.Medal.GameMsg_S2C_GetCompleteMedal.CreateMsg);
            Register(GameMsgType.MSG_S2C_MedalExchangeInfo, LoveDance.Client.Network.Medal.GameMsg_S2C_MedalExchangeInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_MedalHandBook, LoveDance.Client.Network.Medal.GameMsg_S2C_MedalHandBook.CreateMsg);
            Register(GameMsgType.MSG_S2C_Medal_ActivityInfo, LoveDance.Client.Network.Medal.GameMsg_S2C_Medal_ActivityInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_Medal_Exchange, LoveDance.Client.Network.Medal.GameMsg_S2C_Medal_Exchange.CreateMsg);
            Register(GameMsgType.MSG_S2C_Medal_GetConditionReward, LoveDance.Client.Network.Medal.GameMsg_S2C_Medal_GetConditionReward.CreateMsg);
            Register(GameMsgType.MSG_S2C_Medal_Init, LoveDance.Client.Network.Medal.GameMsg_S2C_Medal_Init.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateBuyItemGotMedalCurrentCount, LoveDance.Client.Network.Medal.GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount.CreateMsg);
            Register(GameMsgType.MSG_S2C_InfoCenterChange, LoveDance.Client.Network.MsgBox.GameMsg_S2C_InfoCenterChange.CreateMsg);
            Register(GameMsgType.MSG_S2C_GiveVitToFriendNotice, LoveDance.Client.Network.Notice.GameMsg_S2C_GiveVitToFriendNotice.CreateMsg);
            Register(GameMsgType.MSG_S2C_CastPetDanceSkill, LoveDance.Client.Network.Pet.GameMsg_S2C_CastPetDanceSkill.CreateMsg);
            Register(GameMsgType.MSG_S2C_PetExchangeRes, LoveDance.Client.Network.Pet.GameMsg_S2C_PetExchangeRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_PetGetExchangeListRes, LoveDance.Client.Network.Pet.GameMsg_S2C_PetGetExchangeListRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_RefreshPetSkillList, LoveDance.Client.Network.Pet.GameMsg_S2C_RefreshPetSkillList.CreateMsg);
            Register(GameMsgType.MSG_S2C_PlayerMoveTo, LoveDance.Client.Network.Player.GameMsg_S2C_PlayerMoveTo.CreateMsg);
            Register(GameMsgType.MSG_S2C_PlayerMoveType, LoveDance.Client.Network.Player.GameMsg_S2C_PlayerMoveType.CreateMsg);
            Register(GameMsgType.MSG_S2C_SendQuestNewStaticBinData, LoveDance.Client.Network.Quest.GameMsg_S2C_SendQuestNewStaticBinData.CreateMsg);
            Register(GameMsgType.MSG_S2C_SendQuestStaticBinData, LoveDance.Client.Network.Quest.GameMsg_S2C_SendQuestStaticBinData.CreateMsg);
            Register(GameMsgType.MSG_S2C_UnRewardQuest, LoveDance.Client.Network.Quest.GameMsg_S2C_UnRewardQuest.CreateMsg);
            Register(GameMsgType.MSG_S2C_DancerVoteInfo, LoveDance.Client.Network.Room.GameMsg_S2C_DancerVoteInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_EndToSelectPartner, LoveDance.Client.Network.Room.GameMsg_S2C_EndToSelectPartner.CreateMsg);
            Register(GameMsgType.MSG_S2C_OpenVoteSuc, LoveDance.Client.Network.Room.GameMsg_S2C_OpenVoteSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_PrepareRoom, LoveDance.Client.Network.Room.GameMsg_S2C_PrepareRoom.CreateMsg);
            Register(GameMsgType.MSG_S2C_QuitAmusementRoomSuc, LoveDance.Client.Network.Room.GameMsg_S2C_QuitAmusementRoomSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_QuitRoomSuc, LoveDance.Client.Network.Room.GameMsg_S2C_QuitRoomSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_SyncMyAuditionScore, LoveDance.Client.Network.Room.GameMsg_S2C_SyncMyAuditionScore.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateHeartBeatMark, LoveDance.Client.Network.Room.GameMsg_S2C_UpdateHeartBeatMark.CreateMsg);
            Register(GameMsgType.MSG_S2C_FindPlayer, LoveDance.Client.Network.Player.GameMsg_S2C_FindPlayer.CreateMsg);
            Register(GameMsgType.MSG_S2C_SendPlayerSetting, LoveDance.Client.Network.Player.GameMSG_S2C_SendPlayerSetting.CreateMsg);
            RegisterArea1Waiting();
        }
    }
}
