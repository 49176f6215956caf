namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        static partial void RegisterArea1Waiting()
        {
            Register(GameMsgType.MSG_S2C_GetStarRewardSuc, GameMsg_S2C_GetStarRewardSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestVipExtraRewardRes, GameMsg_S2C_RequestVipExtraRewardRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc, LoveDance.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterInfoSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_InTimeOnlineReward, LoveDance.Client.Network.Activity.GameMsg_S2C_InTimeOnlineReward.CreateMsg);
            Register(GameMsgType.MSG_S2C_LevelUpRewardInfo, LoveDance.Client.Network.Activity.GameMsg_S2C_LevelUpRewardInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_BlessFriendSuc, LoveDance.Client.Network.FriendGift.GameMsg_S2C_BlessFriendSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_SimulateBoxItem, LoveDance.Client.Network.Item.GameMsg_S2C_SimulateBoxItem.CreateMsg);
            Register(GameMsgType.MSG_S2C_RubLanternSuc, LoveDance.Client.Network.Lantern.GameMsg_S2C_RubLanternSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_SyncSelfPetChangedInfo, LoveDance.Client.Network.Pet.GameMsg_S2C_SyncSelfPetChangedInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_QuestStateChange, LoveDance.Client.Network.Quest.GameMsg_S2C_QuestStateChange.CreateMsg);
            Register(GameMsgType.MSG_S2C_RoomReward, LoveDance.Client.Network.Room.GameMsg_S2C_RoomReward.CreateMsg);
            Register(GameMsgType.MSG_S2C_SyncPetChangedInfo, LoveDance.Client.Network.Pet.GameMsg_S2C_SyncPetChangedInfo.CreateMsg);
        }
    }
}
