using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network.Mall;

namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        static partial void RegisterSocial()
        {
            Register(GameMsgType.MSG_S2C_NearbyPlayers, GameMsg_S2C_NearbyPlayers.CreateMsg);
            Register(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, GameMsg_S2C_MallGoodsInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_MALL_ALL_GOODS, GameMsg_S2C_AllMallGoodsInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_MallSomeGoodsResult, GameMsg_S2C_MallSomeGoodsResult.CreateMsg);
            Register(GameMsgType.Msg_S2C_InfoCenterGetIDRes, LoveDance.Client.Network.MsgBox.GameMsg_S2C_InfoCenterGetIDRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_MALL_BUYRESULT, GameMsg_S2C_MallMallBuyResult.CreateMsg);
        }
    }
}
