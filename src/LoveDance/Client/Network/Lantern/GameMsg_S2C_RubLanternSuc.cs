/*
 * Decodes the reward for rubbing the lantern: the star dust left, the money, then a counted list
 * of RewardItemElem records.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// The reward of rubbing the lantern, and the star dust left.
    /// </summary>
    public class GameMsg_S2C_RubLanternSuc : GameMsgBase
    {
        public int m_StarDustRemain = 0;
        public int m_Money = 0;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

        public GameMsg_S2C_RubLanternSuc()
            : base((int)GameMsgType.MSG_S2C_RubLanternSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StarDustRemain = DataIn.GetInt();
            m_Money = DataIn.GetInt();
            // Clearing first stops a reused instance from keeping an earlier rub's rewards.
            m_RewardList.Clear();
            // The reward count is a ushort, so there are at most 65535 rewards; zero leaves the
            // list empty.
            ushort rewardListCount = DataIn.GetUShort();
            for (int i = 0; i < rewardListCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_RewardList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RubLanternSuc();
        }
    }
}
