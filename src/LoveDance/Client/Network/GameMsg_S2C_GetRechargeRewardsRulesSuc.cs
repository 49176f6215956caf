/*
 * Decodes MSG_S2C_GetRechargeRewardsRulesSuc into a list of ChargeRuleInfo, read as a ushort count
 * followed by that many self-decoding rules.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.Charge;

namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_GetRechargeRewardsRulesSuc : GameMsgBase
    {
        public List<ChargeRuleInfo> m_RuleList = new List<ChargeRuleInfo>();

        public GameMsg_S2C_GetRechargeRewardsRulesSuc()
            : base((int)GameMsgType.MSG_S2C_GetRechargeRewardsRulesSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared first so old rules don't survive a second decode; a count of 0 leaves it
            // empty.
            m_RuleList.Clear();
            ushort ruleListCount = DataIn.GetUShort();
            for (int i = 0; i < ruleListCount; i++)
            {
                // One new rule object per entry.
                ChargeRuleInfo item = new ChargeRuleInfo();
                item.doDecode(DataIn);
                m_RuleList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRechargeRewardsRulesSuc();
        }
    }
}
