/*
 * Decodes the match reward as a ushort count followed by that many RewardItemElem records, each
 * decoded in turn and appended to m_RewardList.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The reward of the match that ended.
    /// </summary>
    public class GameMsg_S2C_RoomReward : GameMsgBase
    {
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

        public GameMsg_S2C_RoomReward()
            : base((int)GameMsgType.MSG_S2C_RoomReward)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Clearing first stops a reused instance from mixing the rewards of two matches. A
            // count of 0 leaves the list empty.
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
            return new GameMsg_S2C_RoomReward();
        }
    }
}
