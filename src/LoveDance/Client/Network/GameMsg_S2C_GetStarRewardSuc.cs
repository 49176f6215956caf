/*
 * Decodes the star reward reply in fixed order: a one-byte reward index, a signed 32-bit money
 * amount, then a ushort count followed by that many RewardItemElem entries.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The lantern star reward m_RewardIndex was taken: its diamonds and items.
    /// </summary>
    public class GameMsg_S2C_GetStarRewardSuc : GameMsgBase
    {
        public byte m_RewardIndex = 0;
        public int m_Money = 0;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

        public GameMsg_S2C_GetStarRewardSuc()
            : base((int)GameMsgType.MSG_S2C_GetStarRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Index first, then money; reading them in another order would misparse the rest.
            m_RewardIndex = DataIn.GetByte();
            m_Money = DataIn.GetInt();
            // Cleared so only this message's items remain; a count of 0 leaves no items.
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
            return new GameMsg_S2C_GetStarRewardSuc();
        }
    }
}
