/*
 * Decodes the server's UC VIP reward success, built with the id MSG_S2C_GainUCVIPRewardSuc.
 * doDecode reads a single int into mLevel, and CreateMsg hands back a new undecoded instance.
 */
namespace LoveDance.Client.Network.VIP
{
    /// <summary>
    /// The reward of UC VIP level mLevel was given.
    /// </summary>
    public class GameMsg_S2C_GetUCVIPRewardSuc : GameMsgBase
    {
        public int mLevel = 0;

        public GameMsg_S2C_GetUCVIPRewardSuc()
            : base((int)GameMsgType.MSG_S2C_GainUCVIPRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mLevel = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetUCVIPRewardSuc();
        }
    }
}
