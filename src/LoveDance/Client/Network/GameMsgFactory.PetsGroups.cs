using LoveDance.Client.Network.DanceGroup;

namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        static partial void RegisterPetsGroups()
        {
            Register(GameMsgType.MSG_S2C_SendDanceGroupInfoList, GameMsg_S2C_SendDanceGroupInfoList.CreateMsg);
            Register(GameMsgType.MSG_S2C_DanceGroupBeRefuseRefresh, GameMsg_S2C_DanceGroupBeRefuseRefresh.CreateMsg);
            Register(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, GameMsg_S2C_SendSimpleDanceGroupInfo.CreateMsg);
        }
    }
}
