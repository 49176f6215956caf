/*
 * Adds the room-related server-to-client entries to the message factory. Each Register call pairs
 * one GameMsgType value with the static CreateMsg method of the class that decodes that message.
 * This lets an incoming message of that type become a new object of the right class. Lantern story
 * and friend vitality replies are grouped here with the room, live room and team updates.
 */
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Network.Room;

namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        /// <summary>
        /// This is a static partial void, so the registrations run only where the other part of
        /// GameMsgFactory calls RegisterRooms. Each call passes a method group, not an instance, so
        /// no message object is built here; one is built whenever a CreateMsg is invoked.
        /// </summary>
        static partial void RegisterRooms()
        {
            Register(GameMsgType.MSG_S2C_EndRoomSuc, GameMsg_S2C_EndRoomSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_ChangeRoomColor, GameMsg_S2C_ChangeRoomColor.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo, GameMsg_S2C_UpdateRoleRoomTeamInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo, GameMsg_S2C_UpdateWholeRoomTeamInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetFriendContactInfoResult, GameMsg_S2C_GetFriendContactInfoResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_GiveVitToFriendResult, GameMsg_S2C_GiveVitToFriendResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetVitFromFrined, GameMsg_S2C_GetVitFromFrined.CreateMsg);
            Register(GameMsgType.MSG_S2C_QuickFinishParcloseSuc, GameMsg_S2C_QuickFinishParcloseSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult, GameMsg_S2C_GetVipBuyCrystalInfoResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestLanternStoryRes, GameMsg_S2C_RequestLanternStoryRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestLanternStoryFail, GameMsg_S2C_RequestLanternStoryFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc, GameMsg_S2C_ChangeRoleRoomTypeSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_ChangeRoomPosStateSuc, GameMsg_S2C_ChangeRoomPosStateSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_QuitLiveRoomSuc, GameMsg_S2C_QuitLiveRoomSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_SetDefaultClothStateRes, GameMsg_S2C_SetDefaultClothStateRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_LiveRoomEnterPlayer, GameMsg_S2C_LiveRoomEnterPlayer.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateLiveRoomDancerSuc, GameMsg_S2C_UpdateLiveRoomDancerSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_ChangeMusicInfoFail, GameMsg_S2C_ChangeMusicInfoFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_KickPlayerFail, GameMsg_S2C_KickPlayerFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_StartRoomFail, GameMsg_S2C_StartRoomFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_CloseLiveRoomSuc, GameMsg_S2C_CloseLiveRoomSuc.CreateMsg);
            // The message name says CreatingRoomFail but the class is GameMsg_S2C_CreateRoomFail,
            // so a search by either name alone will miss the other.
            Register(GameMsgType.MSG_S2C_CreatingRoomFail, GameMsg_S2C_CreateRoomFail.CreateMsg);
        }
    }
}
