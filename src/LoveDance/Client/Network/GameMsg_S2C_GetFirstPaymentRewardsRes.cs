/*
 * Decodes MSG_S2C_GetFirstPaymentRewardsRes as two counted lists in a fixed order: ChargeRuleInfo
 * rules first, then RewardItemElem rewards. Each list begins with a ushort count, and each entry
 * decodes its own fields, so the end of the rule list is where the reward count begins.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.Charge;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The first-recharge reward rules and the items it gives.
    /// </summary>
    public class GameMsg_S2C_GetFirstPaymentRewardsRes : GameMsgBase
    {
        public List<ChargeRuleInfo> m_RuleList = new List<ChargeRuleInfo>();
        public List<RewardItemElem> m_listRewards = new List<RewardItemElem>();

        public GameMsg_S2C_GetFirstPaymentRewardsRes()
            : base((int)GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Both lists are cleared before filling, so a reused instance never mixes old and new
            // entries.
            m_RuleList.Clear();
            ushort ruleListCount = DataIn.GetUShort();
            for (int i = 0; i < ruleListCount; i++)
            {
                ChargeRuleInfo item = new ChargeRuleInfo();
                item.doDecode(DataIn);
                m_RuleList.Add(item);
            }
            m_listRewards.Clear();
            // With 2 rules, this count is read right after the second rule's bytes.
            ushort listRewardsCount = DataIn.GetUShort();
            for (int i = 0; i < listRewardsCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listRewards.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFirstPaymentRewardsRes();
        }
    }
}
