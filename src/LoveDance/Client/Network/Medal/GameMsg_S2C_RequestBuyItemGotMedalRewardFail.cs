/*
 * Decodes the failure of taking a buy-items medal reward. The body is just one length-prefixed
 * UTF-8 string read by GetPerfixString, so it is empty when the length is zero.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// m_strError is the text to show.
    /// </summary>
    public class GameMsg_S2C_RequestBuyItemGotMedalRewardFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_RequestBuyItemGotMedalRewardFail()
            : base((int)GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestBuyItemGotMedalRewardFail();
        }
    }
}
