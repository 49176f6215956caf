/*
 * Decodes the magic array exchange list. doDecode reads a uint coin id, then a counted list of
 * MagicArrayExchangeInfo entries that each decode their own fields.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.MagicArray;

namespace LoveDance.Client.Network.MagicArray
{
    /// <summary>
    /// The magic array's exchange list and the coin it takes.
    /// </summary>
    public class GameMsg_S2C_RequestExchangeListRes : GameMsgBase
    {
        public uint m_nLwCoinID = 0;
        public List<MagicArrayExchangeInfo> m_ListExchangeItem = new List<MagicArrayExchangeInfo>();

        public GameMsg_S2C_RequestExchangeListRes()
            : base((int)GameMsgType.MSG_S2C_RequestExchangeListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nLwCoinID = DataIn.GetUInt();
            // Clearing first makes a reused instance hold only the new list.
            m_ListExchangeItem.Clear();
            // The count is a ushort, so at most 65535 entries arrive; zero leaves the list empty.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                MagicArrayExchangeInfo info = new MagicArrayExchangeInfo();
                info.doDecode(DataIn);
                m_ListExchangeItem.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestExchangeListRes();
        }
    }
}
