/*
 * Decodes the success of taking a buy-items medal reward. The whole body is the reward index as
 * one 4-byte int, and CreateMsg supplies the instance that doDecode fills.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// The reward m_nIndex of buying items was taken.
    /// </summary>
    public class GameMsg_S2C_RequestBuyItemGotMedalRewardSuc : GameMsgBase
    {
        public int m_nIndex = 0;

        public GameMsg_S2C_RequestBuyItemGotMedalRewardSuc()
            : base((int)GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestBuyItemGotMedalRewardSuc();
        }
    }
}
