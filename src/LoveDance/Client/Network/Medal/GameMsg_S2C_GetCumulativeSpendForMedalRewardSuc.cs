/*
 * Decodes the success of taking a cumulative-spend medal reward. The body is a single 4-byte int
 * giving the level, and CreateMsg supplies the instance that doDecode fills.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// The reward of the spending level n_nLevel was taken.
    /// </summary>
    public class GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc : GameMsgBase
    {
        public int n_nLevel = 0;

        public GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc()
            : base((int)GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            n_nLevel = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc();
        }
    }
}
