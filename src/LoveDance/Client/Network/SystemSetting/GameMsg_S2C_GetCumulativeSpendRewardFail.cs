/*
 * Decodes the server's failure to give a cumulative spend reward, the answer side of the spend
 * request's level byte. The payload is one GetPerfixString string kept in m_strError, and
 * CreateMsg returns a fresh instance.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.SystemSetting
{
    public class GameMsg_S2C_GetCumulativeSpendRewardFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_GetCumulativeSpendRewardFail()
            : base((int)GameMsgType.MSG_S2C_GetCumulativeSpendRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // m_strError is empty until this read.
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCumulativeSpendRewardFail();
        }
    }
}
