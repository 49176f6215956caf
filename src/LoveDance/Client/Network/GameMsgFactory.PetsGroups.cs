/*
 * Registers dance group messages (group lists and info, announcements, profiles, members, Tuanhui
 * unlock, entry requests) alongside pet messages (training, skill reset, grid unlock, incubation,
 * feeding, quality, upgrade, library) and ceremony state. Only DanceGroup is imported here, so the
 * pet and ceremony classes are written with their full namespaces. Using directives in the other
 * GameMsgFactory parts don't apply to this file.
 */
using LoveDance.Client.Network.DanceGroup;

namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        /// <summary>
        /// A static partial void body; calls to it compile to nothing if it's left out of the
        /// build, which would silently drop all registrations below.
        /// </summary>
        static partial void RegisterPetsGroups()
        {
            Register(GameMsgType.MSG_S2C_SendDanceGroupInfoList, GameMsg_S2C_SendDanceGroupInfoList.CreateMsg);
            Register(GameMsgType.MSG_S2C_DanceGroupBeRefuseRefresh, GameMsg_S2C_DanceGroupBeRefuseRefresh.CreateMsg);
            Register(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, GameMsg_S2C_SendSimpleDanceGroupInfo.CreateMsg);
            // Key and class names part ways for the dance group data: MSG_S2C_SendMyDanceGroup
            // goes to GameMsg_S2C_SendDanceGroupInfo and MSG_S2C_UpdateMyDanceGroupInfo goes to
            // GameMsg_S2C_UpdateDanceGroupBaseInfo.
            Register(GameMsgType.MSG_S2C_SendMyDanceGroup, GameMsg_S2C_SendDanceGroupInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateMyDanceGroupInfo, GameMsg_S2C_UpdateDanceGroupBaseInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateDanceGroupAnnouncementSuccess, GameMsg_S2C_UpdateDanceGroupAnnounce.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateDanceGroupProfileSuccess, GameMsg_S2C_UpdateDanceGroupProfile.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateDanceGroupMember, GameMsg_S2C_UpdateDanceGroupMember.CreateMsg);
            // Some pet keys carry a Pet_ infix and some don't, while every pet class registered
            // here lives in LoveDance.Client.Network.Pet.
            Register(GameMsgType.MSG_S2C_Pet_RequestTrainingSkillRes, LoveDance.Client.Network.Pet.GameMsg_S2C_RequestTrainingSkillRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestResetSkillsRes, LoveDance.Client.Network.Pet.GameMsg_S2C_RequestResetSkillsRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult, GameMsg_S2C_UnlockDanceGroupTuanhuiResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestEnterDanceGroupResult, GameMsg_S2C_RequestEnterDanceGroupResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestUnlockPetGridRes, LoveDance.Client.Network.Pet.GameMsg_S2C_RequestUnlockPetGridRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_Pet_EnterIncubationRoomRes, LoveDance.Client.Network.Pet.GameMsg_S2C_PetEnterIncubationRoomRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestFeedingRes, LoveDance.Client.Network.Pet.GameMsg_S2C_RequestFeedingRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestImproveQualityRes, LoveDance.Client.Network.Pet.GameMsg_S2C_RequestImproveQualityRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestUpgradeRes, LoveDance.Client.Network.Pet.GameMsg_S2C_RequestUpgradeRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_SyncCeremonyState, LoveDance.Client.Network.DanceGroupCeremony.GameMsg_S2C_SyncCeremonyState.CreateMsg);
            Register(GameMsgType.MSG_S2C_Pet_GetPetLibraryTypeListRes, LoveDance.Client.Network.Pet.GameMsg_S2C_GetPetLibraryTypeListRes.CreateMsg);
            // MSG_S2C_Pet_GetPetLibraryRes maps to GameMsg_S2C_GetPetLibraryListRes, not to a
            // class named after the key.
            Register(GameMsgType.MSG_S2C_Pet_GetPetLibraryRes, LoveDance.Client.Network.Pet.GameMsg_S2C_GetPetLibraryListRes.CreateMsg);
        }
    }
}
