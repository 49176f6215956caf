/*
 * Signals a dance group info update; there is no doDecode override, so decoding falls to
 * GameMsgBase.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_UpdateDanceGroupInfo : GameMsgBase
    {
        public GameMsg_S2C_UpdateDanceGroupInfo()
            : base((int)GameMsgType.MSG_S2C_UpdateDanceGroupInfo)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupInfo();
        }
    }
}
