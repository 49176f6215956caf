/*
 * Decodes a successful stage sweep. doDecode reads the current crystals and sweep count, then two
 * counted lists (reward items, then lantern pieces), then the money. Each list is cleared and then
 * filled from a ushort count of records that read their own fields from the same buffer.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A stage was swept: the crystals left, the sweeps done on it, and what it gave (items,
    /// lantern pieces, money).
    /// </summary>
    public class GameMsg_S2C_QuickFinishParcloseSuc : GameMsgBase
    {
        public int m_CurCrystal = 0;
        public uint m_CurSweepCount = 0;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        public List<LanternPieceRewardInfo> m_PieceRewardList = new List<LanternPieceRewardInfo>();
        public int m_Money = 0;

        public GameMsg_S2C_QuickFinishParcloseSuc()
            : base((int)GameMsgType.MSG_S2C_QuickFinishParcloseSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurCrystal = DataIn.GetInt();
            m_CurSweepCount = DataIn.GetUInt();
            // Clearing first makes a reused instance hold only this sweep's rewards.
            m_RewardList.Clear();
            ushort rewardCount = DataIn.GetUShort();
            for (int i = 0; i < rewardCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_RewardList.Add(item);
            }
            m_PieceRewardList.Clear();
            // The piece count is read only after every reward record, so the two lists must stay
            // in this order.
            ushort pieceCount = DataIn.GetUShort();
            for (int i = 0; i < pieceCount; i++)
            {
                LanternPieceRewardInfo item = new LanternPieceRewardInfo();
                item.doDecode(DataIn);
                m_PieceRewardList.Add(item);
            }
            // The money sits after both lists, so it is read correctly only when every reward and
            // piece record has consumed exactly its own fields.
            m_Money = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuickFinishParcloseSuc();
        }
    }
}
