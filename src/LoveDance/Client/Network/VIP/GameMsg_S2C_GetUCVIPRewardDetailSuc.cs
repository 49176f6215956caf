/*
 * Decodes the server's UC VIP reward details: two ints, mLevel then lowLevel, then a ushort count
 * and that many RewardItemElem entries decoded in turn.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.VIP
{
    /// <summary>
    /// The rewards of UC VIP level mLevel and the lowest level (lowLevel) they need.
    /// </summary>
    public class GameMsg_S2C_GetUCVIPRewardDetailSuc : GameMsgBase
    {
        public int mLevel = 0;
        public int lowLevel = 0;
        public List<RewardItemElem> rewardItems = new List<RewardItemElem>();

        public GameMsg_S2C_GetUCVIPRewardDetailSuc()
            : base((int)GameMsgType.MSG_S2C_GetUCVIPRewardDetailSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mLevel = DataIn.GetInt();
            lowLevel = DataIn.GetInt();
            // Entries are appended to rewardItems in wire order; on a fresh instance from
            // CreateMsg, a count of 3 leaves exactly three items.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                rewardItems.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetUCVIPRewardDetailSuc();
        }
    }
}
