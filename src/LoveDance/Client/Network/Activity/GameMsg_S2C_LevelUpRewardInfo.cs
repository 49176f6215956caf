/*
 * Decodes level-up rewards as two blocks with the same shape: a money int, a bind coin int and a
 * ushort-counted item list, first the normal block and then the VIP block. A uint unlock ID closes
 * the message. Each list is cleared before filling.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// The rewards of the level just reached, the VIP ones apart, and the function it unlocks (a
    /// FunIconHelper.UnlockGameFun value, 0 for none).
    /// </summary>
    public class GameMsg_S2C_LevelUpRewardInfo : GameMsgBase
    {
        public ushort m_nCurLevel = 0;
        public int m_nCurMoney = 0;
        public int m_nCurBindMCoin = 0;
        public List<RewardItemElem> m_CurRewardList = new List<RewardItemElem>();
        public int m_nCurVIPMoney = 0;
        public int m_nCurVIPBindMCoin = 0;
        public List<RewardItemElem> m_CurVIPRewardList = new List<RewardItemElem>();
        public uint m_nUnLockFunID = 0;

        public GameMsg_S2C_LevelUpRewardInfo()
            : base((int)GameMsgType.MSG_S2C_LevelUpRewardInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The level comes first and is a ushort.
            m_nCurLevel = DataIn.GetUShort();
            m_nCurMoney = DataIn.GetInt();
            m_nCurBindMCoin = DataIn.GetInt();
            m_CurRewardList.Clear();
            ushort curRewardListCount = DataIn.GetUShort();
            for (int i = 0; i < curRewardListCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_CurRewardList.Add(item);
            }
            // The VIP block starts right after the last normal item. If the normal count is wrong,
            // every VIP value is read from the wrong place.
            m_nCurVIPMoney = DataIn.GetInt();
            m_nCurVIPBindMCoin = DataIn.GetInt();
            m_CurVIPRewardList.Clear();
            ushort curVIPRewardListCount = DataIn.GetUShort();
            for (int i = 0; i < curVIPRewardListCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_CurVIPRewardList.Add(item);
            }
            // Read last, after the VIP items. A value of 0 means no function is unlocked.
            m_nUnLockFunID = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LevelUpRewardInfo();
        }
    }
}
