/*
 * Pairs GameMsgType keys with the CreateMsg of their decoding classes across many feature
 * namespaces: amusement, ceremonies, divorce, encounters, friends, lanterns, medals, pets, ranking
 * lists, rooms, studios, line switching and weddings. The using directives let every class here
 * appear by its short name; a class outside these namespaces, this one or an enclosing one won't
 * resolve. Entries are sorted by key, which gives a new entry an obvious place.
 */
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.DanceGroupCeremony;
using LoveDance.Client.Network.Divorce;
using LoveDance.Client.Network.Encounter;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Network.Medal;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Network.RankingList;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Network.Studio;
using LoveDance.Client.Network.SwitchLine;
using LoveDance.Client.Network.Wedding;

namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        /// <summary>
        /// The server-to-client messages MainLogic and the world handle that no area registers.
        /// </summary>
        static partial void RegisterCore()
        {
            Register(GameMsgType.MSG_S2C_ActivitySocialShare, GameMsg_S2C_ActivitySocialShare.CreateMsg);
            Register(GameMsgType.MSG_S2C_ChangeAmusementRoomHostSuc, GameMsg_S2C_ChangeAmusementRoomHostSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_ChangeAmusementRoomInfoSuc, GameMsg_S2C_ChangeAmusementRoomInfoSuc.CreateMsg);
            // GameMSG_S2C_ChangeEquipItemFail keeps its capitalized GameMSG prefix, so a search
            // for GameMsg_ won't find it.
            Register(GameMsgType.MSG_S2C_ChangeEquipItemFail, GameMSG_S2C_ChangeEquipItemFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc, GameMsg_S2C_ChangeRoleRoomStateSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_ChangeRoomInfoSuc, GameMsg_S2C_ChangeRoomInfoSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_ChangeWeddingRoomPwdSuc, GameMsg_S2C_ChangeWeddingRoomPwdSuc.CreateMsg);
            // These keys are the same type ids that the constructors of
            // GameMsg_S2C_HasBeenRemovedFriend and GameMsg_S2C_RemoveFriendSuc pass to
            // GameMsgBase, MSG_S2C_DelFriendNotifyOnline and MSG_S2C_DeleteFriend_Suc, so key and
            // message agree.
            Register(GameMsgType.MSG_S2C_DelFriendNotifyOnline, GameMsg_S2C_HasBeenRemovedFriend.CreateMsg);
            Register(GameMsgType.MSG_S2C_DeleteFriend_Suc, GameMsg_S2C_RemoveFriendSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_EnterCeremonyRes, GameMsg_S2C_EnterCeremonyRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_EnterStudioPlayer, GameMsg_S2C_EnterStudioPlayer.CreateMsg);
            // MSG_S2C_GET_MEDALINFO is upper case, and since E sorts before e, it comes ahead of
            // the mixed-case MSG_S2C_Get keys in the key order.
            Register(GameMsgType.MSG_S2C_GET_MEDALINFO, GameMsg_S2C_GetMedalInfo.CreateMsg);
            // Medal reward messages come in Suc and Fail pairs, each half with its own class, for
            // cumulative spend here and for item purchase below.
            Register(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardFail, GameMsg_S2C_GetCumulativeSpendForMedalRewardFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc, GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetLanternBaseInfoResult, GameMsg_S2C_GetLanternBaseInfoResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_JoinRoomTeamSuc, GameMsg_S2C_JoinRoomTeamSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_KickWeddingPlayerSuc, GameMsg_S2C_KickWeddingPlayerSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_LanternStageEnd, GameMsg_S2C_LanternStageEnd.CreateMsg);
            Register(GameMsgType.MSG_S2C_LevelUpEffectResult, GameMsg_S2C_LevelUpEffectResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_NotifyChangeStudioState, GameMsg_S2C_NotifyChangeStudioState.CreateMsg);
            Register(GameMsgType.MSG_S2C_NotifyStudioPlayerState, GameMsg_S2C_NotifyStudioPlayerState.CreateMsg);
            Register(GameMsgType.MSG_S2C_OtherPlayerEnterCeremony, GameMsg_S2C_OtherPlayerEnterCeremony.CreateMsg);
            Register(GameMsgType.MSG_S2C_OtherPlayerQuitCeremony, GameMsg_S2C_OtherPlayerQuitCeremony.CreateMsg);
            // MSG_S2C_PromoteRoomHostSuc is decoded by GameMsg_S2C_PromoteRoomOwnerSuc; key and
            // class name differ, so trace it by the key.
            Register(GameMsgType.MSG_S2C_PromoteRoomHostSuc, GameMsg_S2C_PromoteRoomOwnerSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_QuitCeremonyRes, GameMsg_S2C_QuitCeremonyRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_RefreshCeremonyRes, GameMsg_S2C_RefreshCeremonyRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardFail, GameMsg_S2C_RequestBuyItemGotMedalRewardFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc, GameMsg_S2C_RequestBuyItemGotMedalRewardSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestChangeCarryPetRes, GameMsg_S2C_RequestChangeCarryPetRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestChangePetNameRes, GameMsg_S2C_RequestChangePetNameRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestDivorceSuc, GameMsg_S2C_RequestDivorceSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestEncounterMatchSuc, GameMsg_S2C_RequestEncounterMatchSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestMainStageListRes, GameMsg_S2C_RequestMainStageListRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestThemedStageListRes, GameMsg_S2C_RequestThemedStageListRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestUnloadCarryPetRes, GameMsg_S2C_RequestUnloadCarryPetRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_SendEncounterTakePhotoSuc, GameMsg_S2C_SendEncounterTakePhotoSuc.CreateMsg);
            // The two wedding player type keys go to different classes: the bare key to
            // GameMsg_S2C_NotifyChangeWeddingPlayerType, the Suc key to
            // GameMsg_S2C_SetWeddingPlayerTypeSuc.
            Register(GameMsgType.MSG_S2C_SetWeddingPlayerType, GameMsg_S2C_NotifyChangeWeddingPlayerType.CreateMsg);
            Register(GameMsgType.MSG_S2C_SetWeddingPlayerTypeSuc, GameMsg_S2C_SetWeddingPlayerTypeSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_SocialShare, GameMsg_S2C_SocialShare.CreateMsg);
            Register(GameMsgType.MSG_S2C_StartCeremonyRes, GameMsg_S2C_StartCeremonyRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_StudioChangeStateSuc, GameMsg_S2C_StudioChangeStateSuc.CreateMsg);
            // The key says CloseNotification while the class says ClosedNotification.
            Register(GameMsgType.MSG_S2C_StudioCloseNotification, GameMsg_S2C_StudioClosedNotification.CreateMsg);
            Register(GameMsgType.MSG_S2C_StudioRenewSuc, GameMsg_S2C_StudioRenewSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_SwitchLineRes, GameMsg_S2C_SwitchLineRes.CreateMsg);
            // MSG_S2C_LineList breaks the key order to sit beside MSG_S2C_SwitchLineRes, the other
            // line switching reply.
            Register(GameMsgType.MSG_S2C_LineList, GameMsg_S2C_LineList.CreateMsg);
            Register(GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc, GameMsg_S2C_SwitchRoomTeamModeSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_SyncCeremonyRookie, GameMsg_S2C_SyncCeremonyRookie.CreateMsg);
            // This follows the same pattern as the friend keys above:
            // MSG_S2C_UpdateFriendListNotifyOnline is the type that GameMsg_S2C_UpdateFriendInfo's
            // constructor passes, though the names don't match.
            Register(GameMsgType.MSG_S2C_UpdateFriendListNotifyOnline, GameMsg_S2C_UpdateFriendInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_WeddingRoomStateChanged, GameMsg_S2C_WeddingRoomStateChanged.CreateMsg);
        }
    }
}
