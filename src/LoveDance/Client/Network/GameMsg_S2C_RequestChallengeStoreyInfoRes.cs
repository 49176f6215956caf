namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_RequestChallengeStoreyInfoRes : GameMsgBase
    {
        public GameMsg_S2C_RequestChallengeStoreyInfoRes()
            : base((int)GameMsgType.MSG_S2C_RequestChallengeStoreyInfoRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChallengeStoreyInfoRes();
        }
    }
}
