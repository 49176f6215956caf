/*
 * Decodes the reply to a VIP extra reward request. It reads the reward type byte, the error byte,
 * then a ushort-counted list whose entries are each decoded by RewardItemAndMoney.doDecode.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_nErrorType 0: the extra reward of m_nVipRewardType was given; else the error number.
    /// </summary>
    public class GameMsg_S2C_RequestVipExtraRewardRes : GameMsgBase
    {
        public byte m_nVipRewardType = 0;
        public byte m_nErrorType = 0;
        /// <summary>
        /// The list is read whatever m_nErrorType says; decoding does not skip it on error.
        /// </summary>
        public List<RewardItemAndMoney> m_ListStudioReward = new List<RewardItemAndMoney>();

        public GameMsg_S2C_RequestVipExtraRewardRes()
            : base((int)GameMsgType.MSG_S2C_RequestVipExtraRewardRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nVipRewardType = DataIn.GetByte();
            m_nErrorType = DataIn.GetByte();
            // Cleared so a reused instance holds only this decode's rewards.
            m_ListStudioReward.Clear();
            // A ushort count caps the list at 65535 entries; 0 leaves it empty.
            ushort listStudioRewardCount = DataIn.GetUShort();
            for (int i = 0; i < listStudioRewardCount; i++)
            {
                // A new object per entry, so list items never share state.
                RewardItemAndMoney item = new RewardItemAndMoney();
                item.doDecode(DataIn);
                m_ListStudioReward.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestVipExtraRewardRes();
        }
    }
}
