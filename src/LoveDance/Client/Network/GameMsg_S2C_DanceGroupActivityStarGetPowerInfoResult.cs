/*
 * Stands for the server's MSG_S2C_DanceGroupActivityStarGetPowerInfoResult message; it declares no
 * fields and no doDecode, so decoding is left entirely to GameMsgBase.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_DanceGroupActivityStarGetPowerInfoResult : GameMsgBase
    {
        public GameMsg_S2C_DanceGroupActivityStarGetPowerInfoResult()
            : base((int)GameMsgType.MSG_S2C_DanceGroupActivityStarGetPowerInfoResult)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupActivityStarGetPowerInfoResult();
        }
    }
}
