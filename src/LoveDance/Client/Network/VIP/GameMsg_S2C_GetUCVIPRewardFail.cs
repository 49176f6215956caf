/*
 * Decodes the server's failure to give a UC VIP reward, built with the id
 * MSG_S2C_GainUCVIPRewardFail. The payload is one GetPerfixString string stored in errorStr.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.VIP
{
    public class GameMsg_S2C_GetUCVIPRewardFail : GameMsgBase
    {
        public string errorStr = string.Empty;

        public GameMsg_S2C_GetUCVIPRewardFail()
            : base((int)GameMsgType.MSG_S2C_GainUCVIPRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            errorStr = DataIn.GetPerfixString();

            return true;
        }

        /// <summary>
        /// Returns a new undecoded instance typed as GameMsgBase.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetUCVIPRewardFail();
        }
    }
}
