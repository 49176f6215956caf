using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.GameSetting
{
    /// <summary>
    /// Asks whether the recharge rewards are open.
    /// </summary>
    public class GameMsg_C2S_RechargeRewardEnable : GameMsgBase
    {
        public GameMsg_C2S_RechargeRewardEnable()
            : base((int)GameMsgType.MSG_C2S_RechargeRewardEnable)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
