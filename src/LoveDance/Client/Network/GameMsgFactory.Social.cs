using LoveDance.Client.Network.Friend;

namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        static partial void RegisterSocial()
        {
            Register(GameMsgType.MSG_S2C_NearbyPlayers, GameMsg_S2C_NearbyPlayers.CreateMsg);
        }
    }
}
