/*
 * Decodes the long-acting recharge info: an int total, a ushort count, then that many
 * ChargeRewardInfo records, each filled by its own doDecode.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Charge
{
    /// <summary>
    /// The player's cumulative recharge total and the activity's reward steps.
    /// </summary>
    public class GameMsg_S2C_GetLongActingRechargeInfo : GameMsgBase
    {
        public int m_nTotalRecharge = 0;
        public List<ChargeRewardInfo> m_listRewards = new List<ChargeRewardInfo>();

        public GameMsg_S2C_GetLongActingRechargeInfo()
            : base((int)GameMsgType.MSG_S2C_GetLongActingRechargeInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTotalRecharge = DataIn.GetInt();
            // m_listRewards is not cleared before the loop. Reusing an instance therefore keeps
            // its earlier entries, while a fresh one from CreateMsg starts empty. At most 65535
            // records can follow.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                ChargeRewardInfo info = new ChargeRewardInfo();
                info.doDecode(DataIn);
                m_listRewards.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLongActingRechargeInfo();
        }
    }
}
