/*
 * Decodes MSG_S2C_GetFestivalGiftSuc with the same layout as the wish reply: a ushort count of
 * RewardItemElem entries, then a signed 32-bit money value.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_GetFestivalGiftSuc : GameMsgBase
    {
        public List<RewardItemElem> m_GiftList = new List<RewardItemElem>();
        public int m_GiftMoney = 0;

        public GameMsg_S2C_GetFestivalGiftSuc()
            : base((int)GameMsgType.MSG_S2C_GetFestivalGiftSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared first so only this message's gifts remain.
            m_GiftList.Clear();
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_GiftList.Add(item);
            }
            // Must be read after every gift entry, matching the wire order.
            m_GiftMoney = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalGiftSuc();
        }
    }
}
