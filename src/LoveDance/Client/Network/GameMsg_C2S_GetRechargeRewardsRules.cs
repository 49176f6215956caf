namespace LoveDance.Client.Network
{
    /// <summary>
    /// Request with an empty body; answered by GameMsg_S2C_GetRechargeRewardsRulesSuc.
    /// </summary>
    public class GameMsg_C2S_GetRechargeRewardsRules : GameMsgBase
    {
        public GameMsg_C2S_GetRechargeRewardsRules()
            : base((int)GameMsgType.MSG_C2S_GetRechargeRewardsRules)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
