/*
 * Decodes the server's magic array configuration. It reads the exchange money type as one byte and
 * its count as an int, then a ushort number of magic arrays, each read in turn by
 * MagicArrayInfo.doDecode. CreateMsg gives a fresh instance, which doDecode then fills.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.MagicArray;

namespace LoveDance.Client.Network.MagicArray
{
    /// <summary>
    /// The magic arrays and the price of the exchange coin.
    /// </summary>
    public class GameMsg_S2C_SyncMagicArrayConfig : GameMsgBase
    {
        public byte m_nExchangeMoneyType = 0;
        public int m_mExchangeMoneyCount = 0;
        public List<MagicArrayInfo> m_ListMagicArray = new List<MagicArrayInfo>();

        public GameMsg_S2C_SyncMagicArrayConfig()
            : base((int)GameMsgType.MSG_S2C_SyncMagicArrayConfig)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nExchangeMoneyType = DataIn.GetByte();
            m_mExchangeMoneyCount = DataIn.GetInt();
            // Clearing first means a decode replaces the list instead of adding to entries from an
            // earlier decode.
            m_ListMagicArray.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                MagicArrayInfo info = new MagicArrayInfo();
                info.doDecode(DataIn);
                m_ListMagicArray.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncMagicArrayConfig();
        }
    }
}
