/*
 * Registers the server-to-client messages for entering amusement, live, studio and wedding rooms,
 * as well as those for creating rooms, preparing matches, zone stage info and pet change sync.
 * There are no using directives here, so classes from sub-namespaces are written fully qualified.
 * GameMsg_S2C_EnterPlayer, GameMsg_S2C_PrepareMatch and GameMsg_S2C_SendZoneStageInfo resolve from
 * this namespace or an enclosing one.
 */
namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        /// <summary>
        /// A static partial void body: leaving it out of the build would silently drop every
        /// registration below, since calls to an unimplemented partial void method compile to
        /// nothing.
        /// </summary>
        static partial void RegisterArea1Waiting()
        {
            Register(GameMsgType.MSG_S2C_SyncSelfPetChangedInfo, LoveDance.Client.Network.Pet.GameMsg_S2C_SyncSelfPetChangedInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_EnterAmusementPlayer, LoveDance.Client.Network.Amusement.GameMsg_S2C_EnterAmusementPlayer.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestCreateAmusementRoomSuc, LoveDance.Client.Network.Room.GameMsg_S2C_RequestCreateAmusementRoomSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_EnterStudioSuc, LoveDance.Client.Network.Studio.GameMsg_S2C_EnterStudioSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_EnterWeddingRoomSuc, LoveDance.Client.Network.Wedding.GameMsg_S2C_EnterWeddingRoomSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_CreateLiveRoomSuc, LoveDance.Client.Network.Room.GameMsg_S2C_CreateLiveRoomSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_CreateRoomSuc, LoveDance.Client.Network.Room.GameMsg_S2C_CreateRoomSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_LiveRoomEnterAudience, LoveDance.Client.Network.Room.GameMsg_S2C_LiveRoomEnterAudience.CreateMsg);
            Register(GameMsgType.MSG_S2C_EnterPlayer, GameMsg_S2C_EnterPlayer.CreateMsg);
            Register(GameMsgType.MSG_S2C_PrepareMatch, GameMsg_S2C_PrepareMatch.CreateMsg);
            Register(GameMsgType.MSG_S2C_LiveRoomPrepareAudition, LoveDance.Client.Network.Lantern.GameMsg_S2C_LiveRoomPrepareAudition.CreateMsg);
            Register(GameMsgType.MSG_S2C_SendZoneStageInfo, GameMsg_S2C_SendZoneStageInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_SyncPetChangedInfo, LoveDance.Client.Network.Pet.GameMsg_S2C_SyncPetChangedInfo.CreateMsg);
        }
    }
}
