/*
 * Decodes the server's VIP daily reward in this order: an int into m_nDailyExpBonus, a ushort
 * count with that many RewardItemElem entries, then an int into m_nBindMB.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.VIP
{
    /// <summary>
    /// The VIP daily reward: growth, items and bound coin.
    /// </summary>
    public class GameMSG_S2C_GetVIPExpRewardSuc : GameMsgBase
    {
        public int m_nDailyExpBonus = 0;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        public int m_nBindMB = 0;

        public GameMSG_S2C_GetVIPExpRewardSuc()
            : base((int)GameMsgType.MSG_S2C_GetVIPExpRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDailyExpBonus = DataIn.GetInt();
            // Clearing first keeps a repeated decode from stacking items. A count of 0 leaves the
            // list empty, and m_nBindMB is still read next.
            m_RewardList.Clear();
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_RewardList.Add(item);
            }
            m_nBindMB = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_GetVIPExpRewardSuc();
        }
    }
}
