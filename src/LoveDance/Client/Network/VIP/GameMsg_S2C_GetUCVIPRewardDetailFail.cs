using LoveDance.Client.Network;

namespace LoveDance.Client.Network.VIP
{
    /// <summary>
    /// The rewards of a UC VIP level could not be had; errorStr is the tips key.
    /// </summary>
    public class GameMsg_S2C_GetUCVIPRewardDetailFail : GameMsgBase
    {
        public string errorStr = string.Empty;

        public GameMsg_S2C_GetUCVIPRewardDetailFail()
            : base((int)GameMsgType.MSG_S2C_GetUCVIPRewardDetailFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            errorStr = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetUCVIPRewardDetailFail();
        }
    }
}
