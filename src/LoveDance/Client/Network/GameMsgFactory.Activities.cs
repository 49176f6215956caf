using LoveDance.Client.Network.Quest;

namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        static partial void RegisterActivities()
        {
            Register(GameMsgType.MSG_S2C_GetQuestList, GameMsg_S2C_GetQuestList.CreateMsg);
            Register(GameMsgType.MSG_S2C_AcceptQuestResult, GameMsg_S2C_AcceptQuestResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetQuestStateRes, GameMsg_S2C_GetQuestStateRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetQuestRewardResult, GameMsg_S2C_GetQuestRewardResult.CreateMsg);
        }
    }
}
