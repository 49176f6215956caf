using LoveDance.Client.Network.Room;

namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        static partial void RegisterRooms()
        {
            Register(GameMsgType.MSG_S2C_EndRoomSuc, GameMsg_S2C_EndRoomSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_ChangeRoomColor, GameMsg_S2C_ChangeRoomColor.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo, GameMsg_S2C_UpdateRoleRoomTeamInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo, GameMsg_S2C_UpdateWholeRoomTeamInfo.CreateMsg);
        }
    }
}
