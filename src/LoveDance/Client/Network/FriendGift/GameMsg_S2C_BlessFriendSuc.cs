/*
 * Decodes a blessing reward: an int money amount, then a ushort count and that many RewardItemElem
 * records, each decoding itself from the same buffer.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.FriendGift
{
    /// <summary>
    /// The reward for blessing a friend.
    /// </summary>
    public class GameMsg_S2C_BlessFriendSuc : GameMsgBase
    {
        public int m_RewardMoney = 0;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

        public GameMsg_S2C_BlessFriendSuc()
            : base((int)GameMsgType.MSG_S2C_BlessFriendSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RewardMoney = DataIn.GetInt();
            // Clearing before the loop means a reused instance holds only this message's items; a
            // count of 2, for example, leaves exactly two entries.
            m_RewardList.Clear();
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
            return new GameMsg_S2C_BlessFriendSuc();
        }
    }
}
