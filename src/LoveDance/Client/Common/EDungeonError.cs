/*
 * Result codes for dungeon and lantern requests. Members take implicit values from 0 in
 * declaration order, so a stored or transmitted number maps to a name by position alone.
 */
namespace LoveDance.Client.Common
{
    public enum EDungeonError
    {
        /// <summary>
        /// Sucess is 0, so a default or zero-initialised value reads as success.
        /// </summary>
        EDungeonError_Sucess,
        EDungeonError_StarConfigErr,
        EDungeonError_RewardHaved,
        EDungeonError_StarNotEnough,
        EDungeonError_DustConfigErr,
        EDungeonError_DustNotEnough,
        EDungeonError_NotFindDungeonID,
        EDungeonError_NotFindParcloseID,
        EDungeonError_PlayerNotOnLine,
        EDungeonError_NotFriend,
        EDungeonError_BuyCrystalConfigErr,
        EDungeonError_CrystalConfigErr,
        EDungeonError_CrystalIsFull,
        EDungeonError_MoneyNotEnough,
        EDungeonError_ParcloseNotActived,
        EDungeonError_ParcloseHasActived,
        EDungeonError_ParcloseNotCanSkip,
        EDungeonError_ItemNotEnough,
        EDungeonError_DungeonPNULL,
        EDungeonError_DungeonCreateNew,
        EDungeonError_InRoom,
        EDungeonError_InCoupleRoom,
        EDungeonError_InPhoteRoom,
        EDungeonError_InAmuseRoom,
        EDungeonError_FriendRefuse,
        EDungeonError_FriendNotOnLine,
        EDungeonError_NotFindStoryConfig,
        EDungeonError_CrystalNotEnough,
        EDungeonError_InviteFriendTimeOut,
        EDungeonError_StageNotFind,
        EDungeonError_BuyCrystalMuch,
        EDungeonError_DebrisConfigErr,
        EDungeonError_DebrisCountNot,
        EDungeonError_InviteFriendCountNot,
        EDungeonError_FriendHasInvited,
        EDungeonError_FriendHasGiveVit,
        EDungeonError_NotVitGet,
        EDungeonError_NotHave3Star,
        EDungeonError_NotQuickFinishNum,
        EDungeonError_NotVip,
        EDungeonError_InCeremonyRoom,
        /// <summary>
        /// As the last of 42 members this is 41; inserting a member anywhere above shifts every
        /// later value by one.
        /// </summary>
        EDungeonError_TodayGetVitMax,
    }
}
