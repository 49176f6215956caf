/*
 * Decodes an online-time reward: the hour and the minute as single bytes, the money as a signed
 * int, then a ushort-counted list of reward items.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// The reward for being online at the given hour and minute.
    /// </summary>
    public class GameMsg_S2C_InTimeOnlineReward : GameMsgBase
    {
        public byte m_nRewardHour = 0;
        public byte m_nRewardMinute = 0;
        public int m_nRewardMoney = 0;
        public List<RewardItemElem> m_RewardItemList = new List<RewardItemElem>();

        public GameMsg_S2C_InTimeOnlineReward()
            : base((int)GameMsgType.MSG_S2C_InTimeOnlineReward)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Hour and minute are one byte each, so each holds a value from 0 to 255 as received.
            m_nRewardHour = DataIn.GetByte();
            m_nRewardMinute = DataIn.GetByte();
            m_nRewardMoney = DataIn.GetInt();
            // The list is cleared first, so a repeated decode holds only the latest items.
            m_RewardItemList.Clear();
            ushort rewardItemListCount = DataIn.GetUShort();
            for (int i = 0; i < rewardItemListCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_RewardItemList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InTimeOnlineReward();
        }
    }
}
