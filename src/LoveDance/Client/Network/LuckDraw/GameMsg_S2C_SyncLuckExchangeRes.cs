/*
 * Decodes the luck exchange shop as a uint exchange id followed by a counted list of
 * LuckExchangeItem entries.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.LuckDraw;

namespace LoveDance.Client.Network.LuckDraw
{
    /// <summary>
    /// The wheel's exchange shop: the points item it takes and its items.
    /// </summary>
    public class GameMsg_S2C_SyncLuckExchangeRes : GameMsgBase
    {
        public uint m_ExchangeId = 0;
        public List<LuckExchangeItem> m_LuckExchangeList = new List<LuckExchangeItem>();

        public GameMsg_S2C_SyncLuckExchangeRes()
            : base((int)GameMsgType.MSG_S2C_SyncLuckExchangeRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ExchangeId = DataIn.GetUInt();
            // Clearing first makes a reused instance hold only the latest shop list.
            m_LuckExchangeList.Clear();
            // Each LuckExchangeItem decodes its own fields from the same buffer, so the count must
            // be read right after the id.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                LuckExchangeItem item = new LuckExchangeItem();
                item.doDecode(DataIn);
                m_LuckExchangeList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncLuckExchangeRes();
        }
    }
}
