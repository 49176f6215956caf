/*
 * Decodes the first-recharge reward, sent under the MSG_S2C_GetFirstReChargeGift type. The payload
 * is an int m_Money, then a counted list of RewardItemElem records, then a trailing int m_Mcoin.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Charge
{
    /// <summary>
    /// The first recharge was made: its reward in gold, items and bound diamonds.
    /// </summary>
    public class GameMsg_S2C_FinishedFirstPayment : GameMsgBase
    {
        public int m_Money = 0;
        public List<RewardItemElem> m_listRewards = new List<RewardItemElem>();
        public int m_Mcoin = 0;

        public GameMsg_S2C_FinishedFirstPayment()
            : base((int)GameMsgType.MSG_S2C_GetFirstReChargeGift)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Money = DataIn.GetInt();
            // The list is cleared first, so decoding into the same instance again replaces the
            // rewards instead of appending to them.
            m_listRewards.Clear();
            // The count is a ushort, so the list holds at most 65535 items. A count of 0 skips the
            // loop and goes straight to m_Mcoin.
            ushort listRewardsCount = DataIn.GetUShort();
            for (int i = 0; i < listRewardsCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listRewards.Add(item);
            }
            m_Mcoin = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FinishedFirstPayment();
        }
    }
}
